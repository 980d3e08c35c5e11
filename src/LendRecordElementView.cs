/*
 * Shows one lend record as a card that switches between locked, waiting-for-lender, offer,
 * collecting and result layouts. Init hides every container and button and subscribes to the
 * record's State so each change reruns MatchLendRecordState. It then draws the lender and the
 * current layout. ChangeState runs the old layout's leave handler before the new layout's enter
 * handler, and Refresh redraws whichever layout is current. The buttons pass the record to
 * UserService or open the confirm, debt and result panels.
 */
using System;
using IXNETEC.Views;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;
using Melsatra;

public class LendRecordElementView : BaseElementView
{
    public Text TextNextArriveTime;

    public Text TextClassName;
    public Text TextClassDesc;
    public Button BtnUnlock;
    public Image ImageUnlockBlocker;
    public Text TextUnlockAmount;
    public Image ImageUnlockCurrency;

    public Image ImageLenderClass;
    public Text TextLenderName;
    public Image ImageBody;
    public Image ImageHead;
    public Text TextNextPaymentTime;
    public Image ImageCollectCurrency;
    public Text TextCollectAmount;
    public Text TextTitleUpper;
    public Text TextTitleLower;
    public Image ImageNextPaymentTImeBg;
    public Button BtnReject;
    public Button BtnAccept;
    public Image ImageAcceptBlocker;
    public Button BtnCollect;
    public Image ImageCollectBlocker;
    public Text TextCanCollectAmount;
    public Image ImageCanCollectCurrency;
    public Button BtnResult;
    public Text TextDefaultRate;

    public GameObject NextLenderContainer;
    public GameObject UnlockContainer;
    public GameObject NormalContainer;

    private const string NextArriveString = "UI_Lend_NewClient";
    private UserLendRecord _userLendRecord;
    /// <summary>
    /// Starts at the enum's first value, Lock, so the very first ChangeState runs OnLeaveLockState.
    /// That handler only hides the unlock container, which Init has already hidden.
    /// </summary>
    private State _currentState;

    /// <summary>
    /// Filled by UpdateDefaultRate while an offer is shown, then copied into the record by
    /// OnBtnAcceptClick, so accepting uses the rates that were last displayed.
    /// </summary>
    private float _defaultRate;
    private int _interestRate;

    public UserLendRecord UserLendRecord
    {
        get
        {
            return _userLendRecord;
        }
    }

    public void Init(UserLendRecord ulr, Action<int, LendRecordElementView> cb)
    {
        _userLendRecord = ulr;

        // Everything starts hidden so that only the enter handler of the matched state turns its
        // own parts on.
        NextLenderContainer.gameObject.SetActive(false);
        UnlockContainer.gameObject.SetActive(false);
        NormalContainer.gameObject.SetActive(false);
        BtnReject.gameObject.SetActive(false);
        BtnAccept.gameObject.SetActive(false);
        BtnResult.gameObject.SetActive(false);
        BtnCollect.gameObject.SetActive(false);

        // Registered through AddDisposable so the base view holds the subscription for disposal.
        AddDisposable(PropertyWeakSubscription.Subscribe(ulr, () => ulr.State, MatchLendRecordState));

        OnUpdateLenderIcon();

        // Draws the state the record already has, since the subscription only reacts to later
        // changes.
        MatchLendRecordState();

        UpdateTranslateText();
    }

    public override void UpdateTranslateText()
    {
        base.UpdateTranslateText();

        OnUpdateLenderIcon();
        UpdateClassName();
        Refresh();
    }

    /// <summary>
    /// Maps the record's state to a view state. A record state not listed here leaves the current
    /// layout untouched, and a null record does nothing.
    /// </summary>
    private void MatchLendRecordState()
    {
        if (_userLendRecord != null)
        {
            switch (_userLendRecord.State)
            {
                case UserLendRecord.LendRecordState.Lock:
                    ChangeState(State.Lock);
                    break;
                case UserLendRecord.LendRecordState.WaitForAccept:
                    ChangeState(State.WaitForAccept);
                    break;
                case UserLendRecord.LendRecordState.WaitForNextLender:
                    ChangeState(State.WaitForNextLender);
                    break;
                case UserLendRecord.LendRecordState.Collecting:
                    ChangeState(State.CanCollect);
                    break;
                case UserLendRecord.LendRecordState.Result:
                    ChangeState(State.Result);
                    break;
            }
        }
    }

    private enum State
    {
        Lock,
        WaitForNextLender,
        WaitForAccept,
        CanCollect,
        Result
    }

    /// <summary>
    /// Leave and enter run even when the new state equals the current one, so a repeated state
    /// tears down its layout and builds it again.
    /// </summary>
    private void ChangeState(State state)
    {
        switch(_currentState)
        {
            case State.Lock:
                OnLeaveLockState();
                break;
            case State.WaitForNextLender:
                OnLeaveWaitForNextLender();
                break;
            case State.WaitForAccept:
                OnLeaveWaitForAccept();
                break;
            case State.CanCollect:
                OnLeaveCanCollect();
                break;
            case State.Result:
                OnLeaveResult();
                break;
        }

        _currentState = state;

        switch(_currentState)
        {
            case State.Lock:
                OnEnterLockState();
                break;
            case State.WaitForNextLender:
                OnEnterWaitForNextLender();
                break;
            case State.WaitForAccept:
                OnEnterWaitForAccept();
                break;
            case State.CanCollect:
                OnEnterCanCollect();
                break;
            case State.Result:
                OnEnterResult();
                break;
        }
    }

    /// <summary>
    /// Redraws the current layout's contents without changing which containers are visible. It is
    /// called from UpdateTranslateText and after collecting.
    /// </summary>
    public void Refresh()
    {
        switch (_currentState)
        {
            case State.Lock:
                OnRefreshLockState();
                break;
            case State.WaitForNextLender:
                OnRefreshWaitForNextLender();
                break;
            case State.WaitForAccept:
                OnRefreshWaitForAccept();
                break;
            case State.CanCollect:
                OnRefreshCanCollect();
                break;
            case State.Result:
                OnRefreshResult();
                break;
        }   
    }

    /// <summary>
    /// The cached rates only matter while an offer is pending; the collecting layout reads the
    /// default rate from the record itself.
    /// </summary>
    public void ChartUpdated()
    {
        if(_currentState == State.WaitForAccept)
        {
            UpdateDefaultRate();
        }
    }

    // ---------------- For Lock ------------- // 
    public void OnEnterLockState()
    {
        UnlockContainer.gameObject.SetActive(true);

        TextUnlockAmount.text = Converters.ShortenNumberText(_userLendRecord.RequirementAmount);
        ImageUnlockCurrency.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(_userLendRecord.RequirementCurrency));

        OnRefreshLockState();
    }

    private void OnRefreshLockState()
    {
        UpdateClassName();
        UpdateLock();
    }

    private void UpdateClassName()
    {
        TextClassName.text = UserService.GetTranslatedNewMessage(_userLendRecord.LenderClassTypeUnlock.LenderClassName);
        string desc = UserService.GetTranslatedNewMessage(_userLendRecord.LenderClassTypeUnlock.LenderClassDescription);
        // The translated description holds an [AMOUNT] token, which is replaced by the shortened
        // requirement amount cast to long.
        TextClassDesc.text = desc.Replace("[AMOUNT]", Converters.ShortenNumberText((long)_userLendRecord.LenderClassTypeUnlock.RequirementAmount));
    }

    private void UpdateLock()
    {
        // The blocker and the button follow the same check, so the overlay shows exactly when the
        // unlock cannot be paid.
        bool canSpend = UserService.CanSpendCurrency(_userLendRecord.RequirementCurrency, _userLendRecord.RequirementAmount);
        ImageUnlockBlocker.gameObject.SetActive(!canSpend);
        BtnUnlock.interactable = canSpend;
    }

    private void OnLeaveLockState()
    {
        UnlockContainer.gameObject.SetActive(false);
    }

    //------------- For Next Lender Arrived ---------------- //
    private void OnEnterWaitForNextLender()
    {
        NextLenderContainer.gameObject.SetActive(true);
        OnRefreshWaitForNextLender();
    }

    private void OnRefreshWaitForNextLender()
    {
        string desc = UserService.GetTranslatedNewMessage(NextArriveString);
        // Replaces [SECOND] with the cooldown, truncated to whole seconds and wrapped in a
        // rich-text color tag; a cooldown of 42.7 is formatted from 42.
        TextNextArriveTime.text = desc.Replace("[SECOND]", "<color=#fff131>" + Converters.UnitTimerText((int)_userLendRecord.CoolDown, true) + "</color>");
    }

    private void OnLeaveWaitForNextLender()
    {
        NextLenderContainer.gameObject.SetActive(false);
    }

    // ---------------- For Wait For Accept ------------//
    private void OnEnterWaitForAccept()
    {
        NormalContainer.gameObject.SetActive(true);
        BtnReject.gameObject.SetActive(true);
        BtnAccept.gameObject.SetActive(true);

        // Redrawn on each entry; when GetUserLender returns null, the previous sprites and name
        // stay as they were.
        OnUpdateLenderIcon();

        TextCollectAmount.text = Converters.ShortenNumberText(_userLendRecord.LendAmount);
        ImageCollectCurrency.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(_userLendRecord.LendCurrency));

        UpdateDefaultRate();

        OnRefreshWaitForAccept();
    }

    private void OnUpdateLenderIcon()
    {
        UserLender ul = UserService.GetUserLender(_userLendRecord.LenderId);
        if(ul != null)
        {
            ImageHead.sprite = ViewManager.GetLenderHeadSprite(ul.Lender);
            ImageBody.sprite = ViewManager.GetLenderBodySprite(ul.Lender);

            // Both images get the same -4 offset, while the result panel uses 0.
            CommonUIFunction.AdjustTraderHeadImage(ImageHead, -4f);
            CommonUIFunction.AdjustTraderBodyImage(ImageBody, -4f);

            TextLenderName.text = UserService.GetTranslatedNewMessage(ul.Lender.LenderName);
        }
    }

    private void OnRefreshWaitForAccept()
    {
        TextTitleUpper.text = UserService.GetTranslatedNewMessage("UI_Lend_Period");
        TextTitleLower.text = UserService.GetTranslatedNewMessage("UI_Lend_Borrow");

        TextNextPaymentTime.text = Converters.UnitTimerText(_userLendRecord.TotalPeriod, true);

        // A positive reduce rate shows the period in green; otherwise it is set back to black, as
        // OnLeaveWaitForAccept also does.
        if (_userLendRecord.ReturnPeriodReduceRate > 0)
        {
            TextNextPaymentTime.color = CommonUIFunction.ColorGreen;
        }
        else
        {
            TextNextPaymentTime.color = Color.black;
        }

        UpdateWaitForAcceptContent();
    }

    private void UpdateWaitForAcceptContent()
    {
        ImageAcceptBlocker.gameObject.SetActive(!UserService.CanSpendCurrency(_userLendRecord.LendCurrency, _userLendRecord.LendAmount));
        // Reads the blocker that was set on the previous line, so these two statements must stay
        // in this order.
        BtnAccept.interactable = !ImageAcceptBlocker.gameObject.activeSelf;
    }

    /// <summary>
    /// Caches the lender's default rate and the current interest rate for OnBtnAcceptClick. It
    /// shows 100 minus the rate as a truncated percent, so a rate of 0.25 gives 75%.
    /// </summary>
    public void UpdateDefaultRate()
    {
        UserLender ul = UserService.GetUserLender(_userLendRecord.LenderId);
        _defaultRate = UserService.GetDefaultRate(ul.LenderId);
        _interestRate = UserService.GetCurrentInterestRate();
        TextDefaultRate.text = ((int)(100f - _defaultRate * 100f)).ToString() + "%";
    }

    private void OnLeaveWaitForAccept()
    {
        TextNextPaymentTime.color = Color.black;
        NormalContainer.gameObject.SetActive(false);
        BtnReject.gameObject.SetActive(false);
        BtnAccept.gameObject.SetActive(false);
    }

    // ---------------- For Collect ------------- //
    private void OnEnterCanCollect()
    {
        NormalContainer.gameObject.SetActive(true);
        BtnCollect.gameObject.SetActive(true);

        // Resetting the cache to -1 makes the first refresh after entering redraw the amounts,
        // unless CollectAmount itself is -1.
        _lastCollect = -1;
        OnRefreshCanCollect();
    }

    /// <summary>
    /// The last CollectAmount drawn. The amounts, sprites and button state are rebuilt only when it
    /// changes, while the timer, rate and titles are rewritten on every refresh.
    /// </summary>
    private long _lastCollect = -1;
    private void OnRefreshCanCollect()
    {
        if (_userLendRecord.CollectAmount != _lastCollect)
        {
            _lastCollect = _userLendRecord.CollectAmount;
            // Collecting is possible only when something is pending; the blocker mirrors the
            // button.
            BtnCollect.interactable = _userLendRecord.CollectAmount > 0;
            ImageCollectBlocker.gameObject.SetActive(!BtnCollect.interactable);

            if (_userLendRecord.CollectAmount > 0)
            {
                TextCanCollectAmount.text = Converters.ShortenNumberText(_userLendRecord.CollectAmount);
            }
            else
            {
                // When nothing is pending, the label shows the record's Interest instead of zero.
                TextCanCollectAmount.text = Converters.ShortenNumberText(_userLendRecord.Interest);
            }

            Sprite collectedSprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(_userLendRecord.LendCurrency));
            ImageCollectCurrency.sprite = collectedSprite;
            ImageCanCollectCurrency.sprite = collectedSprite;

            // Shows progress as collected over total return, each side shortened; for example,
            // CollectedAmount 300 and TotalReturn 1200 are joined as "300/1200".
            TextCollectAmount.text = string.Format("{0}/{1}", Converters.ShortenNumberText(_userLendRecord.CollectedAmount), Converters.ShortenNumberText(_userLendRecord.TotalReturn));
        }

        TextNextPaymentTime.text = Converters.UnitTimerText((int)_userLendRecord.NextCollectTime, true);
        // Reads DefaultRate from the record, which OnBtnAcceptClick sets, rather than the cached
        // _defaultRate.
        TextDefaultRate.text = ((int)(100f - _userLendRecord.DefaultRate * 100f)).ToString() + "%";

        TextTitleUpper.text = UserService.GetTranslatedNewMessage("UI_Lend_NextPaym");
        TextTitleLower.text = UserService.GetTranslatedNewMessage("UI_Lend_Collectable");
    }

    private void OnLeaveCanCollect()
    {
        NormalContainer.gameObject.SetActive(false);
        BtnCollect.gameObject.SetActive(false);
    }

    // ---------------- For Result ----------------//
    private void OnEnterResult()
    {
        NormalContainer.gameObject.SetActive(true);
        BtnResult.gameObject.SetActive(true);
        // The result layout hides the payment time background and the upper title; OnLeaveResult
        // shows both again.
        ImageNextPaymentTImeBg.gameObject.SetActive(false);
        TextTitleUpper.gameObject.SetActive(false);
        TextTitleLower.text = UserService.GetTranslatedNewMessage("UI_Lend_Collected");

        // Reuses the collecting refresh without resetting _lastCollect, so its amount block reruns
        // only if CollectAmount differs from the value last drawn.
        OnRefreshCanCollect();
    }

    private void OnRefreshResult()
    {
        TextTitleLower.text = UserService.GetTranslatedNewMessage("UI_Lend_Collected");
    }

    private void OnLeaveResult()
    {
        NormalContainer.gameObject.SetActive(false);
        BtnResult.gameObject.SetActive(false);
        ImageNextPaymentTImeBg.gameObject.SetActive(true);
        TextTitleUpper.gameObject.SetActive(true);
    }

    // Button
    private void OnBtnUnlockClick()
    {
        UserService.UnlockLenderClass(_userLendRecord.LenderClassType);
    }

    public void OnBtnAcceptClick()
    {
        // Writes the cached rates into the record before the confirm panel is given it.
        _userLendRecord.DefaultRate = _defaultRate;

        // With the skill levelled, its upgrade amount becomes a whole percent, so 0.5 gives 50. At
        // level 0 the extra rate is cleared.
        var moneyOwnerSkill = UserService.GetUserSkill(127, 0);
        if (moneyOwnerSkill.Level > 0)
        {
            _userLendRecord.ExtraInterestRate = (int)(moneyOwnerSkill.CurrentSkillUpgrade.Amount * 100);
        }
        else
        {
            _userLendRecord.ExtraInterestRate = 0;
        }

        _userLendRecord.TargetInterest = _interestRate;

        ViewManager.ConfirmLendPanelView.Show(true);
        ViewManager.ConfirmLendPanelView.Init(_userLendRecord);
    }

    public void OnBtnRejectClick()
    {
        UserService.RejectLendRecord(_userLendRecord);
    }

    public void OnBtnCollectClick()
    {
        UserService.CollectLendRecordInterest( _userLendRecord);
        // Redraws right away so the amounts reflect the collection without waiting for a state
        // change.
        Refresh();
    }

    public void OnBtnResultClick()
    {
        // Interest is collected before DefineLendResult decides the outcome. True shows a direct
        // success and records it; false opens the debt confirmation.
        UserService.CollectLendRecordInterest(_userLendRecord);

        if (UserService.DefineLendResult(_userLendRecord))
        {
            ViewManager.LendResultPanelView.Show(true);
            ViewManager.LendResultPanelView.Init (_userLendRecord.LendCurrency, _userLendRecord.LendAmount, _userLendRecord.TotalReturn, _userLendRecord.LenderId, LendResultPanelView.SuccessType.DirectSuccess);
            UserService.LendSuccessResult(_userLendRecord);
        }
        else
        {
            ViewManager.ConfirmDebtPanelView.Show(true);
            ViewManager.ConfirmDebtPanelView.Init(_userLendRecord);
        }
    }
}
