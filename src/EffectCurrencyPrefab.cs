/*
 * Picks the icon sprite for a coin or learning currency effect from the UI atlas, using icon names
 * the user service gives. Both services are resolved on first property access and then cached.
 * Init reloads the sprite only when the current world map id differs from the one it saw last.
 */
using Melsatra;
using IXNETEC.Managers;
using IXNETEC.Services;
using UnityEngine;
using UnityEngine.UI;

public class EffectCurrencyPrefab : MonoBehaviour
{
    public enum CurrencyIndex
    {
        Coin,
        Learning
    }
    public Image ImageIcon;
    public CurrencyIndex Currency;
    private UserService _userService;
    private ViewManager _viewManager;
    /// <summary>
    /// Last world map id seen by Init, shared with subclasses; it starts at 0, so a first call
    /// while the world id is 0 changes nothing.
    /// </summary>
    protected int _lastWorldId;
    public UserService UserService
    {
        get
        {
            if(_userService == null)
                _userService = SC.Resolve<UserService>();
            return _userService;
        }
    }
    public ViewManager ViewManager
    {
        get
        {
            if(_viewManager == null)
                _viewManager = SC.Resolve<ViewManager>();
            return _viewManager;
        }
    }
    public virtual void Init()
    {
        var worldId = UserService.GetCurrentWorldMapId();
        if(_lastWorldId != worldId)
        {
            // This is recorded before the null check, so an icon assigned later is not refreshed
            // until the world changes again.
            _lastWorldId = worldId;
            if (ImageIcon != null)
            {
                if(Currency == CurrencyIndex.Coin)
                {
                    ImageIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCoinIconName(CoinType.SingleCoin));
                }
                else if (Currency == CurrencyIndex.Learning)
                {
                    ImageIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetLearningIconName());
                }
            }
        }
    }
}
