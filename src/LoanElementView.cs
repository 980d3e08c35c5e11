/*
 * Shows one lend record as a list row that is visible only while the record is Collecting or
 * Result. Init binds the row to the record's State, and each state change reruns OnStateChange.
 * OnStateChange sets the lender art, text and buttons, then calls Refresh. Refresh redraws the
 * amounts only when CollectAmount has changed, but updates the countdown on every call. The two
 * button handlers pass the record to UserService and then either redraw the row or open a result
 * or debt panel.
 */
using System;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

public class LoanElementView : IXNETEC.Views.BaseElementView
{
    public Text TextLenderName;

    public Text TextDefaultRate;

    public Text TextUpperTitle;

    public Image ImageNextPaymentTimeBg;

    public Text TextNextPaymentTime;

    public Text TextCollectAmount;

    public Image ImageCurrency;

    public Text TextCanCollectAmount;

    public Image ImageCanCollectCurrency;

    public Button BtnCollect;

    public Image ImageCollectBlocker;

    public Button BtnResult;

    public Image ImageHead;

    public Image ImageBody;

    private UserLendRecord _userLendRecord;

    /// <summary>
    /// Starting at -1 means the first Refresh redraws the amount fields, unless CollectAmount
    /// itself equals -1.
    /// </summary>
    private long _lastCollect = -1;

    private int _lenderId = 0;

    public void Init(UserLendRecord userLendRecord)
    {
        _userLendRecord = userLendRecord;
        // The subscription is handed to AddDisposable, and OnStateChange reruns whenever the
        // record's State changes.
        AddDisposable(PropertyWeakSubscription.Subscribe(_userLendRecord, () => _userLendRecord.State, OnStateChange));
        UpdateTranslateText();
    }

    /// <summary>
    /// Rerunning OnStateChange here refetches the translated lender name along with the rest of the
    /// row.
    /// </summary>
    public override void UpdateTranslateText()
    {
        base.UpdateTranslateText();
        OnStateChange();
    }

    private void OnStateChange()
    {
        // A missing record, or any state other than Collecting or Result, hides the row and skips
        // every later step.
        if (_userLendRecord == null || (_userLendRecord.State != UserLendRecord.LendRecordState.Collecting && _userLendRecord.State != UserLendRecord.LendRecordState.Result))
        {
            gameObject.SetActive(false);
            return;
        }
        else
        {
            gameObject.SetActive(true);
        }

        if (_lenderId != _userLendRecord.LenderId)
        {
            // If no lender is found, the portrait and name keep whatever they showed before.
            UserLender ul = UserService.GetUserLender(_userLendRecord.LenderId);
            if (ul != null)
            {
                ImageHead.sprite = ViewManager.GetLenderHeadSprite(ul.Lender);
                ImageBody.sprite = ViewManager.GetLenderBodySprite(ul.Lender);
                CommonUIFunction.AdjustTraderHeadImage(ImageHead, -4f);
                CommonUIFunction.AdjustTraderBodyImage(ImageBody, -4f);
                TextLenderName.text = UserService.GetTranslatedNewMessage(ul.Lender.LenderName);
            }
        }
        // Shows the complement of DefaultRate as a whole percent: a DefaultRate of 0.25 gives
        // (int)(100 - 25) = 75, shown as "75%".
        TextDefaultRate.text = ((int)(100 - (_userLendRecord.DefaultRate * 100))).ToString() + "%";
        
        BtnCollect.gameObject.SetActive(_userLendRecord.State == UserLendRecord.LendRecordState.Collecting);
        BtnResult.gameObject.SetActive(_userLendRecord.State == UserLendRecord.LendRecordState.Result);
        ImageNextPaymentTimeBg.gameObject.SetActive(_userLendRecord.State == UserLendRecord.LendRecordState.Collecting);
        // The upper title follows the next-payment background, so it shows only in the Collecting
        // state.
        TextUpperTitle.gameObject.SetActive(ImageNextPaymentTimeBg.gameObject.activeSelf);
        Refresh();
    }

    public void Refresh()
    {
        // A hidden row skips all work, including the countdown text.
        if (gameObject.activeSelf)
        {
            // The amount fields are rewritten only when CollectAmount differs from the value last
            // drawn.
            if (_userLendRecord.CollectAmount != _lastCollect)
            {
                _lastCollect = _userLendRecord.CollectAmount;
                
                // With nothing to collect, the button is disabled and the blocker image covers it.
                BtnCollect.interactable = (_userLendRecord.CollectAmount > 0);
                ImageCollectBlocker.gameObject.SetActive(!BtnCollect.interactable);
                // When CollectAmount is zero or less, the Interest figure is shown in its place.
                if (_userLendRecord.CollectAmount > 0)
                {
                    TextCanCollectAmount.text = Converters.ShortenNumberText(_userLendRecord.CollectAmount);
                }
                else
                {
                    TextCanCollectAmount.text = Converters.ShortenNumberText(_userLendRecord.Interest);
                }
                ImageCurrency.sprite = ImageCanCollectCurrency.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(_userLendRecord.LendCurrency));
                // Reads as collected so far over total return, e.g. "1.2K/5K" as formatted by
                // ShortenNumberText.
                TextCollectAmount.text = string.Format("{0}/{1}", Converters.ShortenNumberText(_userLendRecord.CollectedAmount), Converters.ShortenNumberText(_userLendRecord.TotalReturn));
            }
            TextNextPaymentTime.text = Converters.UnitTimerText((int)_userLendRecord.NextCollectTime, true);
        }
    }

    /// <summary>
    /// Refresh runs right after collecting, so the amounts and button state show the new
    /// CollectAmount.
    /// </summary>
    public void OnBtnCollectClick()
    {
        UserService.CollectLendRecordInterest(_userLendRecord);
        Refresh();
    }

    /// <summary>
    /// Collects any remaining interest first, then DefineLendResult decides the outcome. On true,
    /// the success panel opens and LendSuccessResult is applied. On false, the debt confirmation
    /// panel opens for this record.
    /// </summary>
    public void OnBtnResultClick()
    {
        UserService.CollectLendRecordInterest(_userLendRecord);
        if (UserService.DefineLendResult(_userLendRecord))
        {
            ViewManager.LendResultPanelView.Show(true);
            ViewManager.LendResultPanelView.Init(_userLendRecord.LendCurrency, _userLendRecord.LendAmount, _userLendRecord.TotalReturn, _userLendRecord.LenderId, LendResultPanelView.SuccessType.DirectSuccess);
            UserService.LendSuccessResult(_userLendRecord);
        }
        else
        {
            ViewManager.ConfirmDebtPanelView.Show(true);
            ViewManager.ConfirmDebtPanelView.Init(_userLendRecord);
        }
    }
}
