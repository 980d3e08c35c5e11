/*
 * Shows the loan summary panel. Its first Init builds one LoanElementView per lender class, and
 * later calls only refresh those rows. Each Init subscribes to the user's lend totals and success
 * count and to the refresh time of lend chart 0. It then draws the current totals, plays a pop-up
 * animation for three lender portraits, and reapplies the translated text. The loan-success bar
 * shows progress toward the configured count and offers the claim button when UserService allows
 * it. Other buttons open the detailed LoanPanelView or close this panel.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class LoanMenuPanelView : IXNETEC.Views.BaseBottomPanelView
{
    public LayoutGroup Grid;

    public Text TotalValueText;

    public RectTransform LenderContainer1;

    public RectTransform LenderContainer2;

    public RectTransform LenderContainer3;

    public Image LenderHead1;

    public Image LenderHead2;

    public Image LenderHead3;

    public Image LenderBody1;

    public Image LenderBody2;

    public Image LenderBody3;

    public Image TextSprite;

    public Text TextTitle;

    private ToggleScrollRect _scrollRect;

    public Image ImageCoinIcon;

    public IndexTradeWinBar LoanSuccessBar;
    
    public GameObject LoanElemenetViewPrefab;

    private List<LoanElementView> _loanElementViewList;

    /// <summary>
    /// Created on first access, so the refresh loops work even before Init has built any rows.
    /// </summary>
    private List<LoanElementView> LoanElementViewList
    {
        get
        {
            if (_loanElementViewList == null)
            {
                _loanElementViewList = new List<LoanElementView>();
            }
            return _loanElementViewList;
        }
    }

    /// <summary>
    /// Guards row creation so that repeated Init calls do not add duplicate rows to Grid.
    /// </summary>
    private bool _inited = false;

    public void Init()
    {
        if (!_inited)
        {
            // The reward amount comes from configuration and is written only once.
            LoanSuccessBar.RewardTokenAmountText.text = UserService.GeneralConfig.LendSuccessTokenReward.ToString();
            List<int> lenderClasses = UserService.GetAllLenderClass();
            for (int i = 0; i < lenderClasses.Count; i++)
            {
                UserLendRecord userLendRecord = UserService.GetUserLendRecord(lenderClasses[i]);
                LoanElementView ele = CreateLendRecordElement(userLendRecord);
                LoanElementViewList.Add(ele);
            }
            _inited = true;
        }
        else
        {
            for (int i = 0; i < LoanElementViewList.Count; i++)
            {
                LoanElementViewList[i].Refresh();
            }
        }
        AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserData, () => UserService.UserData.LendSuccessCount, OnLendSuccessCountChanged));
        AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserData, () => UserService.UserData.TotalLendCollected, OnUpdateTotalValueText));
        AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserData, () => UserService.UserData.TotalLended, OnUpdateTotalValueText));
        // The countdown of lend chart 0 drives row refreshes, which keeps each row's next-payment
        // timer moving.
        var ulc = UserService.GetUserLendChart(0);
        AddDisposable(PropertyWeakSubscription.Subscribe(ulc, () => ulc.RemainRefreshTime, OnRemainRefreshTimeChanged));
        // Draws the current values at once instead of waiting for a change notification.
        OnUpdateTotalValueText();
        AnimateLenderButton();
        UpdateTranslateText();
    }

    private void OnUpdateTotalValueText()
    {
        if (UserService.UserData != null)
        {
            // Shows collected over lent, both shortened by ShortenNumberText.
            TotalValueText.text = string.Format("{0}/{1}", Converters.ShortenNumberText(UserService.UserData.TotalLendCollected), Converters.ShortenNumberText(UserService.UserData.TotalLended));
        }
    }

    private void OnRemainRefreshTimeChanged()
    {
        for (int i = 0; i < LoanElementViewList.Count; i++)
        {
            LoanElementViewList[i].Refresh();
        }
    }

    private LoanElementView CreateLendRecordElement(UserLendRecord ulr)
    {
        LoanElementView ele = Instantiate(LoanElemenetViewPrefab).GetComponent<LoanElementView>();
        ele.Init(ulr);
        ele.transform.SetParent(Grid.transform);
        ele.transform.localScale = Vector3.one;
        return ele;
    }

    private void AnimateLenderButton()
    {
        Lender lender1, lender2, lender3;
        UserService.GetLenderForLoanMenuButton(out lender1, out lender2, out lender3);
        AssignLenderSprite(lender1, LenderHead1, LenderBody1);
        AssignLenderSprite(lender2, LenderHead2, LenderBody2);
        AssignLenderSprite(lender3, LenderHead3, LenderBody3);
        // Each container is moved 50 units down and then tweened back over 0.2 s. For example, a y
        // of 100 is set to 50 and tweens to 100. The middle container starts at once.
        LenderContainer2.anchoredPosition = new Vector2(LenderContainer2.anchoredPosition.x, LenderContainer2.anchoredPosition.y - 50f);
        LenderContainer2.DOAnchorPos(new Vector2(LenderContainer2.anchoredPosition.x, LenderContainer2.anchoredPosition.y + 50f), 0.2f);
        // The left container also starts 6 units to the right and slides back, after a 0.1 s
        // delay.
        LenderContainer1.anchoredPosition = new Vector2(LenderContainer1.anchoredPosition.x + 6f, LenderContainer1.anchoredPosition.y - 50f);
        LenderContainer1.DOAnchorPos(new Vector2(LenderContainer1.anchoredPosition.x - 6f, LenderContainer1.anchoredPosition.y + 50f), 0.2f).SetDelay(0.1f);
        // The right container starts 6 units to the left and returns after a 0.2 s delay, so the
        // three portraits pop up in sequence.
        LenderContainer3.anchoredPosition = new Vector2(LenderContainer3.anchoredPosition.x - 6f, LenderContainer3.anchoredPosition.y - 50f);
        LenderContainer3.DOAnchorPos(new Vector2(LenderContainer3.anchoredPosition.x + 6f, LenderContainer3.anchoredPosition.y + 50f), 0.2f).SetDelay(0.2f);
    }

    private void AssignLenderSprite(Lender l, Image head, Image body)
    {
        head.sprite = ViewManager.GetLenderHeadSprite(l);
        body.sprite = ViewManager.GetLenderBodySprite(l);
        CommonUIFunction.AdjustTraderHeadImage(head, 2f);
        CommonUIFunction.AdjustTraderBodyImage(body, 2f);
    }

    /// <summary>
    /// Besides the title and progress text, this also forwards the language update to every row.
    /// </summary>
    public override void UpdateTranslateText()
    {
        base.UpdateTranslateText();
        UpdateTitle();
        OnLendSuccessCountChanged();
        for (int i = 0; i < LoanElementViewList.Count; i++)
        {
            LoanElementViewList[i].UpdateTranslateText();
        }
    }

    public void OnLendSuccessCountChanged()
    {
        var ud = UserService.UserData;
        // Progress is the success count over the configured target, shown for example as "3 / 10"
        // followed by the translated label.
        int count = ud.LendSuccessCount;
        LoanSuccessBar.UpdateBarProgress(count, UserService.GeneralConfig.LendSuccessCount);
        LoanSuccessBar.RewardProcessText.text = string.Format("{0} / {1} {2}", count, UserService.GeneralConfig.LendSuccessCount, UserService.GetTranslatedNewMessage("UI_Lend_Lent"));
        // The claim button appears only while CanClaimLendTokenReward returns true.
        LoanSuccessBar.ClaimButton.gameObject.SetActive(UserService.CanClaimLendTokenReward());
    }

    private void UpdateTitle()
    {
        // In English the title is shown as an image; in other languages it is shown as text.
        TextTitle.gameObject.SetActive(!UserService.IsEnglish());
        TextSprite.gameObject.SetActive(UserService.IsEnglish());
    }

    public void OnCloseButtonClick()
    {
        SoundManager.PlayButtonGeneral();
        ViewManager.ToggleClose(this);
        ViewManager.MenuButtonView.ToggleHighlight(null);
    }
    public void OnBtnShowLenderClick()
    {
        SoundManager.PlayButtonGeneral();
        // Show is called before Init, so the panel's Init runs on a panel that is already shown.
        ViewManager.LoanPanelView.Show(true);
        ViewManager.LoanPanelView.Init();
    }

    public void OnLoanRewardClaimButtonClicked()
    {
        UserService.ClaimLoanTokenReward();
    }
    public void Refresh()
    {
        
    }

    public override void Close(bool transition = true)
    {
        base.Close(transition);
    }
}
