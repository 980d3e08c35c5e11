/*
 * Fills the end-of-lend popup for one of four outcomes: direct or debt collection, each either
 * succeeding or failing. Init chooses debt-collector or lender animation frames and sets the
 * lender portrait. It then sets the title, name line, dialog and colors for the outcome, shows the
 * currency and both amounts, and plays a currency effect. The OK button closes the panel.
 */
using IXNETEC.Business;
using IXNETEC.Views;
using UnityEngine;
using UnityEngine.UI;

public class LendResultPanelView : BasePanelView
{
    /// <summary>
    /// Debt types draw the debt collector's animation, and Direct types draw the lender's.
    /// </summary>
    public enum SuccessType
    {
        DirectSuccess,
        DebtSuccess,
        DirectFail,
        DebtFail
    }

    public ImageCharaterAnimator Animator;
    public Text TextDialog;
    public Text TextTitle;
    public Text TextLenderName;
    public Image ImageHead;
    public Image ImageBody;
    public Image ImageDefaultedCurrency;
    public Text TextDefaultedAmount;
    public Image ImageCollectCurrency;
    public Text TextCollectAmount;

    public Color ColorSuccess;
    public Color ColorFail;

    private const string DirectSuccessTitle = "UI_Lend_DirectSuccess";
    private const string DebtSuccessTitle = "UI_Lend_DebtSuccess";
    private const string DirectFailTitle = "UI_Lend_DirectFail";
    private const string DebtFailTitle = "UI_Lend_DebtFail";

    private const string LenderDirectReturnString = "UI_Lend_DirectReturn";
    private const string LenderDebtReturnString = "UI_Lend_DebtReturn";
    private const string LenderFailString = "UI_Lend_Fail";

    public void Init(string currency, long lendAmount, long collected, int lenderId, SuccessType type)
    {
        // For either source, the true argument selects the normal frame names and false the angry
        // ones.
        string[] animatorBodySpritesNormalNames = type == SuccessType.DebtSuccess || type == SuccessType.DebtFail ? UserService.GetDebtCollectorAnimationSpriteName(true) : UserService.GetLenderAnimationSpriteName(lenderId, true);
        string[] animatorBodySpritesAngryNames = type == SuccessType.DebtSuccess || type == SuccessType.DebtFail ? UserService.GetDebtCollectorAnimationSpriteName(false) : UserService.GetLenderAnimationSpriteName(lenderId, false);

        Sprite[] animatorBodySpritesNormal = new Sprite[animatorBodySpritesNormalNames.Length];
        for (int i = 0; i < animatorBodySpritesNormalNames.Length; ++i)
        {
            // Frame names are resolved in MapAtlas, while the currency icons further down come
            // from UIAtlas.
            animatorBodySpritesNormal[i] = ViewManager.MapAtlas.GetSprite(animatorBodySpritesNormalNames[i]);
        }

        Sprite[] animatorBodySpritesAngry = new Sprite[animatorBodySpritesAngryNames.Length];
        for (int i = 0; i < animatorBodySpritesAngryNames.Length; ++i)
        {
            animatorBodySpritesAngry[i] = ViewManager.MapAtlas.GetSprite(animatorBodySpritesAngryNames[i]);
        }
        
        string state = "idle";
        AnimationInfo idleInfo = Animator.GetAnimationInfo(state);
        // In the idle animation, the head slot gets the normal frames and the body slot gets the
        // angry frames. UpdateSprite then applies them before Play.
        idleInfo.AssignSprite("body", "head", animatorBodySpritesNormal);
        idleInfo.AssignSprite("body", "body", animatorBodySpritesAngry);

        Animator.UpdateSprite();
        Animator.Play(state, true);

        UserLender ul = UserService.GetUserLender(lenderId);
        
        ImageHead.sprite = ViewManager.GetLenderHeadSprite(ul.Lender);
        ImageBody.sprite = ViewManager.GetLenderBodySprite(ul.Lender);

        // The offset is 0 here, unlike the -4 used on the lend record cards.
        CommonUIFunction.AdjustTraderHeadImage(ImageHead, 0);
        CommonUIFunction.AdjustTraderBodyImage(ImageBody, 0);

        if (type == SuccessType.DebtSuccess || type == SuccessType.DirectSuccess)
        {
            // The title and the collected amount share the success color; the failure branch uses
            // ColorFail in the same way.
            TextTitle.color = TextCollectAmount.color = ColorSuccess;

            if(type == SuccessType.DirectSuccess)
            {
                string messageTitle = UserService.GetTranslatedNewMessage(DirectSuccessTitle);
                // The title's [AMOUNT] is the profit: lending 1000 and collecting 1300 shows 300.
                TextTitle.text = messageTitle.Replace("[AMOUNT]", Converters.ShortenNumberText(collected - lendAmount));
                string lenderText = UserService.GetTranslatedNewMessage(LenderDirectReturnString);
                TextLenderName.text = lenderText.Replace("[LENDER_NAME]", UserService.GetTranslatedNewMessage(ul.Lender.LenderName));

                // Direct outcomes use the lender's own dialog, and debt outcomes use a translated
                // DebtCollector bubble text.
                TextDialog.text = UserService.GetLenderDialogText(ul.LenderId, "PaymentSuccess");
            }
            else
            {
                TextTitle.text = UserService.GetTranslatedNewMessage(DebtSuccessTitle);
                string lenderText = UserService.GetTranslatedNewMessage(LenderDebtReturnString);
                TextLenderName.text = lenderText.Replace("[LENDER_NAME]", UserService.GetTranslatedNewMessage(ul.Lender.LenderName));

                TextDialog.text = UserService.GetTranslatedNewMessage(UserService.GetBubbleText("DebtCollectorSuccess", "DebtCollector", 0).BubbleTextKey);
            }

            
        }
        else
        {
            TextTitle.color = TextCollectAmount.color = ColorFail;
            if (type == SuccessType.DirectFail)
            {
                string messageTitle = UserService.GetTranslatedNewMessage(DirectFailTitle);
                // A direct failure shows the full lent amount in the title rather than a
                // difference.
                TextTitle.text = messageTitle.Replace("[AMOUNT]", Converters.ShortenNumberText(lendAmount));
                TextDialog.text = UserService.GetLenderDialogText(ul.LenderId, "PaymentFail");
            }
            else
            {
                TextTitle.text = UserService.GetTranslatedNewMessage(DebtFailTitle);
                TextDialog.text = UserService.GetTranslatedNewMessage(UserService.GetBubbleText("DebtCollectorFail", "DebtCollector", 0).BubbleTextKey);

             
            }

            // Both failure types share one name line, while each success type has its own.
            string lenderText = UserService.GetTranslatedNewMessage(LenderFailString);
            TextLenderName.text = lenderText.Replace("[LENDER_NAME]", UserService.GetTranslatedNewMessage(ul.Lender.LenderName));
        }
 

        // One currency icon serves both the defaulted amount and the collected amount.
        Sprite collectedSprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(currency));
        ImageCollectCurrency.sprite = collectedSprite;
        ImageDefaultedCurrency.sprite = collectedSprite;

        TextDefaultedAmount.text = Converters.ShortenNumberText(lendAmount);
        TextCollectAmount.text = Converters.ShortenNumberText(collected);

        // Only these four currency names trigger an effect; any other currency plays none.
        if(currency == "Coin")
        {
            EffectManager.MassiveCoinEffect();
        }
        else if(currency == "Gem")
        {
            EffectManager.MassiveGemEffect();
        }
        else if(currency == "Learning")
        {
            EffectManager.MassiveLearningEffect();
        }
        else if(currency == "Token")
        {
            EffectManager.MassiveTokenEffect();
        }

        UpdateTranslateText();
    }

    public void OnBtnOKClick()
    {
        Close();
    }
}
