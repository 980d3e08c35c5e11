/*
 * Panel that shows a lender's borrow offer so the player can accept or reject it. Init plays the
 * lender's idle animation, shows the lender's name and return record, and fills in the amount,
 * period, interest and success chance. The buttons hand the record to UserService and close the
 * panel.
 */
using Melsatra;
using IXNETEC.Business;
using IXNETEC.Managers;
using IXNETEC.Views;
using UnityEngine;
using UnityEngine.UI;

public class ConfirmLendPanelView : BasePanelView {
    public ImageCharaterAnimator LenderAnimator;
    public Text TextDialog;
    public Text TextSuccessCount;
    public Text TextFailCount;
    public Image ImageBorrowCurrency;
    public Text TextBorrow;
    public Text TextPeriod;
    public Image ImageInterestCurrency;
    public Text TextInterest;
    public Text TextSuccessChance;
    public Text TextLend;
    public Image ImageHead;
    public Image ImageBody;
    public Text TextLenderName;
    public Image ImageLendCurrency;

    private UserLendRecord _userLendRecord;

    public void Init(UserLendRecord userLendRecord)
    {
        _userLendRecord = userLendRecord;

        // load lender sprites
        string animationName = "idle";
        // true gives head sprite names and false body names, matching their use below.
        string[] headNames = UserService.GetLenderAnimationSpriteName(_userLendRecord.LenderId, true);
        Sprite[] headSprite = new Sprite[headNames.Length];
        for (int i = 0; i < headNames.Length; i++)
        {
            headSprite[i] = ViewManager.MapAtlas.GetSprite(headNames[i]);
        }
        string[] bodyNames = UserService.GetLenderAnimationSpriteName(_userLendRecord.LenderId, false);
        Sprite[] bodySprite = new Sprite[bodyNames.Length];
        for (int i = 0; i < bodyNames.Length; i++)
        {
            bodySprite[i] = ViewManager.MapAtlas.GetSprite(bodyNames[i]);
        }
        AnimationInfo animationInfo = LenderAnimator.GetAnimationInfo(animationName);
        animationInfo.AssignSprite("body", "head", headSprite);
        animationInfo.AssignSprite("body", "body", bodySprite);
        LenderAnimator.UpdateSprite();
        LenderAnimator.Play(animationName);


        TextDialog.text = UserService.GetLenderDialogText(_userLendRecord.LenderId, "BorrowDialogue");

        UserLender userLender = UserService.GetUserLender(_userLendRecord.LenderId);
        TextSuccessCount.text = userLender.SuccessReturnCount.ToString();
        TextFailCount.text = userLender.FailReturnCount.ToString();
        TextLenderName.text = UserService.GetTranslatedNewMessage(userLender.Lender.LenderName);

        Sprite lendSprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(_userLendRecord.LendCurrency));
        // The borrowed amount, interest and lend cost are all in the lend currency, so one icon
        // serves all three.
        ImageBorrowCurrency.sprite = ImageInterestCurrency.sprite = ImageLendCurrency.sprite = lendSprite;
        TextBorrow.text = TextLend.text = Converters.ShortenNumberText(_userLendRecord.LendAmount);
        TextPeriod.text = Converters.UnitTimerText(_userLendRecord.TotalPeriod, true, 2);

        // Green marks a period shortened by ReturnPeriodReduceRate.
        if (_userLendRecord.ReturnPeriodReduceRate > 0)
        {
            TextPeriod.color = CommonUIFunction.ColorGreen;
        }
        else
        {
            TextPeriod.color = Color.black;
        }

        // With the ShortenInterestReturnPeriod skill learned, the interest amount is tinted with
        // rich-text colour tags.
        if (UserService.GetUserSkill((int)(SkillConst.Enum.ShortenInterestReturnPeriod), 0).Level > 0)
        {
			TextInterest.text = string.Format("<color=#00ff00>{0}</color>/{1}", 
				Converters.ShortenNumberText(_userLendRecord.Interest), 
            	Converters.UnitTimerText(_userLendRecord.RealInterestReturnPeriod, true, 1));
        }
        else
        {
			TextInterest.text = string.Format("{0}/{1}", 
				Converters.ShortenNumberText(_userLendRecord.Interest), 
            	Converters.UnitTimerText(_userLendRecord.RealInterestReturnPeriod, true, 1));
        }

        // Success chance is the complement of the default rate, truncated: a DefaultRate of 0.333
        // shows "66%".
        int chance = (int)((1 - _userLendRecord.DefaultRate) * 100);
        TextSuccessChance.text = string.Format("{0}%", chance.ToString());

        ImageHead.sprite = ViewManager.GetLenderHeadSprite(userLender.Lender);
        ImageBody.sprite = ViewManager.GetLenderBodySprite(userLender.Lender);
        CommonUIFunction.AdjustTraderHeadImage(ImageHead, 0);
        CommonUIFunction.AdjustTraderBodyImage(ImageBody, 0);

        UpdateTranslateText();
    }

    /// <summary>
    /// The panel closes only after the service call returns, so an exception there leaves it open.
    /// </summary>
    public void OnBtnRejectClick()
    {
        UserService.RejectLendRecord(_userLendRecord);
        OnBtnCloseClick();
    }

    public void OnBtnLendClick()
    {
        UserService.AcceptLendRecord(_userLendRecord);
        OnBtnCloseClick();
    }
    
    public void OnBtnCloseClick()
    {
        Close(true);
    }
}
