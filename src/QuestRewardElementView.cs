/*
 * Shows one quest reward: a currency icon with an "x" amount, a trader's head and body, or a
 * decoration or player-custom icon fitted into a 40-unit box. For non-currency types, amount is an
 * id passed to the matching lookup rather than a count. ResetElement, called when the view is
 * pooled, does nothing, so sprites and sizes from an earlier Init stay until the next Init
 * overwrites them.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestRewardElementView : IXNETEC.Views.BaseElementView
{
    public UnityEngine.UI.Text TextAmount;
    public UnityEngine.UI.Image ImageIcon;

    public UnityEngine.UI.Image ImageTraderHead;
    public UnityEngine.UI.Image ImageTraderBody;

    /// <summary>
    /// Width and height of the box that decoration and custom icons are fitted into.
    /// </summary>
    const float ImageSize = 40;

    public void Init(string type, long amount)
    {
        // Trader rewards show the head and body images and hide the icon; every other type does
        // the reverse.
        ImageIcon.gameObject.SetActive(type != "Trader");
        ImageTraderHead.gameObject.SetActive(type == "Trader");
        ImageTraderBody.gameObject.SetActive(ImageTraderHead.gameObject.activeSelf);

        // Currency types are decided by QuestRewardItemType; the amount passes through
        // ShortenNumberText with an "x" prefix, and a currency type not matched below keeps the
        // previous sprite.
        if (IXNETEC.Business.QuestRewardItemType.IsCurrencyReward(type))
        {
            TextAmount.text = string.Format("x{0}", Converters.ShortenNumberText(amount));

            if(type == "Coin")
            {
                ImageIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_coin");
            }
            else if(type == "Gem")
            {
                ImageIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_gem");
            }
            else if(type == "Token")
            {
                ImageIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_token");
            }
            else if (type == "Learning")
            {
                ImageIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_learning");
            }
            else if (type == "Key")
            {
                ImageIcon.sprite = ViewManager.UIAtlas.GetSprite("icon_key");
            }

            // Currency icons take the sprite's own pixel size instead of the fitted box.
            ImageIcon.SetNativeSize();

            return;
        }

        // Non-currency rewards show no amount text.
        TextAmount.text = string.Empty;

        if (type == "Trader")
        {
            IXNETEC.Business.Trader trader = UserService.GetTrader((int)amount);
            if (trader != null)
            {
                ImageTraderHead.sprite = ViewManager.GetHeadSprite(trader);
                ImageTraderBody.sprite = ViewManager.GetBodySprite(trader);

                CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead, 0f);
                CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody, 0f);
            }
        }
        else if (type == "Decoration")
        {
            IXNETEC.Business.Decoration d = UserService.GetDecoration((int)amount);
            if (d != null)
            {
                ImageIcon.sprite = ViewManager.GetDecorationSprite(d);

                // Both limits are ImageSize, so GetSpriteResize fits the sprite into a 40 by 40
                // box and its result sizes the RectTransform.
                float ph, pw = 0;
                ph = pw = ImageSize;
                ImageIcon.GetComponent<RectTransform>().SetSize(Converters.GetSpriteResize(ImageIcon.sprite, pw, ph));
            }
        } 
        else if (type == "PlayerCustom")
        {
            IXNETEC.Business.PlayerCustom p = UserService.GetPlayerCustom((int)amount);
            if (p != null)
            {
                // Custom items are looked up in the map atlas by display sprite name, not in the
                // UI atlas.
                ImageIcon.sprite = ViewManager.MapAtlas.GetSprite(p.GetDisplaySpriteName());

                float ph, pw = 0;
                ph = pw = ImageSize;
                ImageIcon.GetComponent<RectTransform>().SetSize(Converters.GetSpriteResize(ImageIcon.sprite, pw, ph));
            }
        }
    }

    public void ResetElement()
    {

    }
}
