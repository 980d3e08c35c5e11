/*
 * Panel shown when a lent amount has defaulted. It offers to pay a recovery fee for a chance to
 * collect the debt. Init sets up the debt collector animation, the lender's picture, the amounts
 * and the success chance from the Debt skill. The buttons then settle the record through
 * UserService and open LendResultPanelView. If the recovery cost is zero, Init settles the record
 * as failed straight away.
 */
using Melsatra;
using IXNETEC.Business;
using IXNETEC.Managers;
using IXNETEC.Views;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDebtPanelView : BasePanelView {
    public ImageCharaterAnimator DebtCollector;
    public Text TextDialog;
    public Text TextLenderName;
    public Image ImageHead;
    public Image ImageBody;
    public Image ImageDefaultedCurrency;
    public Text TextDefaulted;
    public Text TextSuccessChance;
    public Image ImageRecoverCurrencyIcon;
    public Text TextRecoverAmount;

    const string LenderNameString = "UI_ConfirmDebt_RanOff";
    

    private UserLendRecord _userLendRecord;

    public void Init(UserLendRecord ulr)
    {
        _userLendRecord = ulr;

        string animationName = "idle";
        // true asks for head sprite names and false for body names, as the AssignSprite calls
        // below use them.
        string[] headNames = UserService.GetDebtCollectorAnimationSpriteName(true);
        Sprite[] headSprite = new Sprite[headNames.Length];
        for (int i = 0; i < headNames.Length; i++)
        {
            headSprite[i] = ViewManager.MapAtlas.GetSprite(headNames[i]);
        }
        string[] bodyNames = UserService.GetDebtCollectorAnimationSpriteName(false);
        Sprite[] bodySprite = new Sprite[bodyNames.Length];
        for (int i = 0; i < bodyNames.Length; i++)
        {
            bodySprite[i] = ViewManager.MapAtlas.GetSprite(bodyNames[i]);
        }
        // Changes the shared idle animation's sprites, then UpdateSprite applies them before
        // playback starts.
        AnimationInfo animationInfo = DebtCollector.GetAnimationInfo(animationName);
        animationInfo.AssignSprite("body", "head", headSprite);
        animationInfo.AssignSprite("body", "body", bodySprite);
        DebtCollector.UpdateSprite();
        DebtCollector.Play(animationName);

        UserLender userLender = UserService.GetUserLender(ulr.LenderId);

        ImageDefaultedCurrency.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(ulr.LendCurrency));
        UserSkill userSkill = UserService.GetUserSkill((int) (SkillConst.Enum.Debt), 0);;
        // Skill Amount is a 0–1 chance shown as a truncated percent: 0.357 shows "35%".
        TextSuccessChance.text = string.Format("{0}%", (int)(userSkill.CurrentSkillUpgrade.Amount * 100f));

        TextDefaulted.text = Converters.ShortenNumberText(ulr.LendAmount);

        // The recovery cost depends on the lender's class, lend period and the record's target
        // interest.
        InterestDefaultConfig idc = UserService.GetInterestDefaultConfig(userLender.Lender.LenderClassType, userLender.Lender.LendPeriod, ulr.TargetInterest);
        ImageRecoverCurrencyIcon.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(idc.RecoverCurrency));
        TextRecoverAmount.text = Converters.ShortenNumberText(idc.RecoverAmount);
        // Lender Imnage
        ImageHead.sprite = ViewManager.GetLenderHeadSprite(userLender.Lender);
        ImageBody.sprite = ViewManager.GetLenderBodySprite(userLender.Lender);
        CommonUIFunction.AdjustTraderHeadImage(ImageHead, 0);
        CommonUIFunction.AdjustTraderBodyImage(ImageBody, 0);

        TextDialog.text = UserService.GetTranslatedNewMessage(UserService.GetBubbleText("DebtCollectorOffer", "DebtCollector", 0).BubbleTextKey);

        UpdateTranslateText();

        // Runs after the view is filled, so a free recovery settles the record as a plain failure
        // and closes the panel.
        if (idc.RecoverAmount == 0)
        {
            OnBtnNoThanksClick();
        }
    }

    /// <summary>
    /// Runs again on language change, so the title is rebuilt in the new language.
    /// </summary>
    public override void UpdateTranslateText()
    {
        base.UpdateTranslateText();
        UpdateTitle();
    }

    public void UpdateTitle()
    {
        if (_userLendRecord != null)
        {
            UserLender userLender = UserService.GetUserLender(_userLendRecord.LenderId);
            string title = UserService.GetTranslatedNewMessage(LenderNameString); 
            // Puts the translated lender name into the "[LENDER_NAME]" slot of the translated
            // template.
            TextLenderName.text = title.Replace("[LENDER_NAME]", UserService.GetTranslatedNewMessage(userLender.Lender.LenderName));
        }
    }

    /// <summary>
    /// The result shows what was already collected, CollectAmount plus CollectedAmount, as the
    /// amount returned.
    /// </summary>
    public void OnBtnNoThanksClick()
    {
        ViewManager.LendResultPanelView.Show(true);
        ViewManager.LendResultPanelView.Init(_userLendRecord.LendCurrency, _userLendRecord.LendAmount, _userLendRecord.CollectAmount + _userLendRecord.CollectedAmount, _userLendRecord.LenderId, LendResultPanelView.SuccessType.DirectFail);
        UserService.LendFailResult(_userLendRecord);

        OnBtnClose();
    }

    /// <summary>
    /// The config and skill are fetched again here, not kept from Init.
    /// </summary>
    public void OnBtnRecoverClick()
    {
        // Check Money
        UserLender userLender = UserService.GetUserLender(_userLendRecord.LenderId);
        InterestDefaultConfig idc = UserService.GetInterestDefaultConfig(userLender.Lender.LenderClassType, userLender.Lender.LendPeriod, _userLendRecord.TargetInterest);
        UserSkill userSkill = UserService.GetUserSkill((int)(SkillConst.Enum.Debt), 0);

        if (UserService.CanSpendCurrency(idc.RecoverCurrency, idc.RecoverAmount))
        {
            ViewManager.LendResultPanelView.Show(true);
            UserService.SpendCurrency(idc.RecoverCurrency, idc.RecoverAmount);
            // Succeeds when the skill Amount is above a uniform roll in [0,1]. An Amount of 0.35
            // succeeds about 35% of the time, and 0 never succeeds. The fee is spent whatever the
            // outcome.
            float rand = Random.Range(0f, 1f);
            if(userSkill.CurrentSkillUpgrade.Amount > rand)
            {
                ViewManager.LendResultPanelView.Init(_userLendRecord.LendCurrency, _userLendRecord.LendAmount, _userLendRecord.TotalReturn, _userLendRecord.LenderId, LendResultPanelView.SuccessType.DebtSuccess);
                UserService.LendSuccessResult(_userLendRecord);
            }
            else
            {
                ViewManager.LendResultPanelView.Init(_userLendRecord.LendCurrency, _userLendRecord.LendAmount, _userLendRecord.CollectAmount + _userLendRecord.CollectedAmount, _userLendRecord.LenderId, LendResultPanelView.SuccessType.DebtFail);
                UserService.LendFailResult(_userLendRecord);
            }
            OnBtnClose();
        }
        else
        {
            // Without enough currency, opens the store for the missing amount and leaves this
            // panel open.
            ViewManager.CurrencyStorePanelView.Show(true);
            ViewManager.CurrencyStorePanelView.Init(idc.RecoverCurrency, idc.RecoverAmount);
        }
    }

    public void OnBtnClose()
    {
        Close(true);
    }
}
