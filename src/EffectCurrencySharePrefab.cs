/*
 * Puts the currency icon on a material's main texture instead of an Image sprite. It loads the
 * texture from Resources under "Textures/" with the same icon name and the same world-change check
 * as the base class.
 */
using UnityEngine;

public class EffectCurrencySharePrefab : EffectCurrencyPrefab
{
    public Material Material;

    public override void Init()
    {
        var worldId = UserService.GetCurrentWorldMapId();
        if (_lastWorldId != worldId)
        {
            _lastWorldId = worldId;
            if(Currency == CurrencyIndex.Coin)
            {
                Material.mainTexture = Resources.Load("Textures/" + UserService.GetCoinIconName(CoinType.SingleCoin)) as Texture;
            } 
            else if (Currency == CurrencyIndex.Learning)
            {
                Material.mainTexture = Resources.Load("Textures/" + UserService.GetLearningIconName()) as Texture;
            }
        }
    }
}
