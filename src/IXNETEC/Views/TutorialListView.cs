/*
 * Shows and clears tutorial overlays as each tutorial's ActionType changes. Subscribe walks
 * UserService.UserTutorialDictionary, registers OnActionTypeChanged on every tutorial not yet
 * "Finished", and renders any already "Started" one at once. UpdateTutorial handles both states.
 * On "Started" it loads a prefab named after the tutorial, stretches it over this view and applies
 * per-tutorial edge offsets. On "Finished" it destroys every overlay child and opens the panel or
 * chained tutorial that follows. The subscription disposables go through AddDisposable, so their
 * lifetime is managed by BaseView.
 */
using System.Linq.Expressions;
using DG.Tweening;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views {
    public partial class TutorialListView : BaseView {
        public void Init() {
            Subscribe();
        }

        //------------------- bindings -------------------
        public void Subscribe() {
            // Finished tutorials get no subscription at all. A tutorial already "Started" at
            // subscribe time is drawn here directly rather than waiting for a change.
            foreach (var item in UserService.UserTutorialDictionary) {
                var userTutorial = item.Value;
                if (userTutorial.ActionType != "Finished") {
                    // The tutorial itself is passed as the callback state, which is how
                    // OnActionTypeChanged receives the UserTutorial.
                    AddDisposable(PropertyWeakSubscription.Subscribe(userTutorial, () => userTutorial.ActionType, OnActionTypeChanged, userTutorial));

                    if (userTutorial.ActionType == "Started") {
                        UpdateTutorial(userTutorial);
                    }
                }
            }
        }

        public void OnActionTypeChanged(object userTutorial) {
            // The "as" cast yields null for any other state object. The only state passed in is
            // the UserTutorial from Subscribe.
            UpdateTutorial(userTutorial as UserTutorial);
        }

        public void UpdateTutorial(UserTutorial userTutorial) {
            if (userTutorial.ActionType == "Finished") {
                // This clears every overlay under this view, not just the finished tutorial's.
                // Unity's Destroy is deferred to the end of the frame, so enumerating the
                // transform while destroying stays valid.
                foreach (Transform child in transform) {
                    Destroy(child.gameObject);
                }
                // Names not listed here only clear the overlays and open nothing.
                switch (userTutorial.TutorialName) {
                    case "AskForNameDialog":
                        ViewManager.InitGamePanelView.Show();
                        ViewManager.InitGamePanelView.Init();
                        break;
                    case "CoinTapDialog":
                        ViewManager.HUDView.Init();
                        break;
                    case "TraderInvestmentDialog":
                        ViewManager.TraderInvestmentPanelView.Show();
                        ViewManager.TraderInvestmentPanelView.Init(UserService.UserData.BuyRecommendInvestment);
                        break;
                    case "JapanMargineTradeDialog":
                        ViewManager.TraderInvestmentMarginalPanelView.Show();
                        ViewManager.TraderInvestmentMarginalPanelView.Init(UserService.UserData.BuyRecommendInvestment);

                        // Finishing the margin trade dialog immediately asks UserService to start
                        // the accept-button tutorial, chaining one step into the next.
                        UserService.CheckStartTutorial("JapanMargineTradeAcceptButton");
                        break;


                }
            }
            else if (userTutorial.ActionType == "Started") {
                Debug.Log("my专属log--- " + userTutorial.TutorialName);
                // The prefab path is "Views/UI/Tutorial/" plus the tutorial name, so every Started
                // tutorial needs a matching resource.
                var prefab = Resources.Load("Views/UI/Tutorial/" + userTutorial.TutorialName) as GameObject;
                if (prefab != null) {
                    var go = Instantiate(prefab);
                    Debug.Log("load prefab for tutorial " + userTutorial.TutorialName);
                    var rectTransform = go.GetComponent<RectTransform>();
                    // Zeroing both offsets after parenting makes the rect fill its anchor area in
                    // this view. The per-name blocks below then adjust edges from that baseline.
                    rectTransform.SetParent(transform);
                    rectTransform.anchoredPosition = Vector2.zero;
                    rectTransform.offsetMax = Vector2.zero;
                    rectTransform.offsetMin = Vector2.zero;
                    go.transform.localScale = Vector3.one;
                    // TutorialView is initialised before the per-name offsets are applied.
                    go.GetComponent<TutorialView>().Init(userTutorial.TutorialName);
                    if (userTutorial.TutorialName == "PlayerSkillMenuButton") {
                        // offsetMin is the lower-left edge and offsetMax the upper-right. With
                        // (0,50) and (0,0), the bottom edge rises 50 units while the top stays
                        // put.
                        rectTransform.offsetMax = new Vector2(0, 0);
                        rectTransform.offsetMin = new Vector2(0, 50);
                    }
                    if (userTutorial.TutorialName == "PlayerSkillUpgrade") {
                        // Here the right edge also moves 20 units inward, and the bottom rises
                        // 170.
                        rectTransform.offsetMax = new Vector2(-20, 0);
                        rectTransform.offsetMin = new Vector2(0, 170);
                    }
                    if (userTutorial.TutorialName == "TraderMenuButton") {
                        rectTransform.offsetMax = new Vector2(0, 0);
                        rectTransform.offsetMin = new Vector2(0, 50);
                    }
                    if (userTutorial.TutorialName == "HireTraderButton") {
                        rectTransform.offsetMax = new Vector2(0, 0);
                        rectTransform.offsetMin = new Vector2(0, 240);
                    }
                    if (userTutorial.TutorialName == "GetchaCoinButton") {
                        // Equal offsets of (0,50) on both corners shift the whole rect up 50 units
                        // without changing its height.
                        rectTransform.offsetMax = new Vector2(0, 50);
                        rectTransform.offsetMin = new Vector2(0, 50);
                    }
                    if (userTutorial.TutorialName == "PlayerInvestmentMenuButton") {
                        rectTransform.offsetMax = new Vector2(0, 0);
                        rectTransform.offsetMin = new Vector2(0, 50);
                    }
                    if (userTutorial.TutorialName == "BuyPlayerInvestmentButton") {
                        rectTransform.offsetMax = new Vector2(0, 0);
                        rectTransform.offsetMin = new Vector2(0, 150);
                    }
                    if (userTutorial.TutorialName == "PlayerInvestmentDetail") {
                        rectTransform.offsetMax = new Vector2(0, 50);
                        rectTransform.offsetMin = new Vector2(0, 50);
                    }
                    if (userTutorial.TutorialName == "SpookyIndexMenuButton") {
                        rectTransform.offsetMax = new Vector2(0, 0);
                        rectTransform.offsetMin = new Vector2(0, 50);
                    }
                    if (userTutorial.TutorialName == "TraderInvestmentBuyButton") {
                        rectTransform.offsetMax = new Vector2(0, 40);
                        rectTransform.offsetMin = new Vector2(0, 40);
                    }
                    if (userTutorial.TutorialName == "FinishDialog") {
                        // The first-in-game flag is written only when the FinishDialog prefab was
                        // found, because this sits inside the prefab branch.
                        PlayerPrefs.SetInt(PlayerPrefsIDS.CheckFirstInGame, 1);
                    }
                    if (userTutorial.TutorialName == "SpookyIndexTradeButton")
                    {
                        rectTransform.offsetMax = new Vector2(0, 0);
                        rectTransform.offsetMin = new Vector2(0, 150);
                    }



                    if (userTutorial.TutorialName == "SpookyIndexBuyHighLowButton") {
                        rectTransform.offsetMax = new Vector2(0, 50);
                        rectTransform.offsetMin = new Vector2(0, 50);
                    }
                    if (userTutorial.TutorialName == "KatchingMomentButton") {
                        rectTransform.offsetMax = new Vector2(0, 50);
                        rectTransform.offsetMin = new Vector2(0, 50);
                    }
                }
                else {
                    Debug.LogWarning("no prefab found for tutorial " + userTutorial.TutorialName);
                }
                // This switch runs whether or not a prefab loaded. It opens the menu panel that
                // the tutorial step points at.
                switch (userTutorial.TutorialName) {
                    case "PlayerSkillUpgrade":
                        // Init and the menu highlight run only when ToggleShow returns true.
                        if(ViewManager.ToggleShow(ViewManager.PlayerSkillMenuPanelView)) {
                            ViewManager.PlayerSkillMenuPanelView.Init();
                            ViewManager.MenuButtonView.ToggleHighlight(ViewManager.MenuButtonView.PlayerButtonHighlight);
                        }
                        break;
                    case "TraderDetailButton":
                        if(ViewManager.ToggleShow(ViewManager.TraderMenuPanelView)) {
                            ViewManager.TraderMenuPanelView.Init();
                            // The trader panel is scrolled to the trader switch spot so that the
                            // highlighted detail button is in view for this step.
                            ViewManager.TraderMenuPanelView.ScrollToSwitchTraderSpot();
                            ViewManager.MenuButtonView.ToggleHighlight(ViewManager.MenuButtonView.TraderButtonHighlight);
                        }
                        break;
                }
            }
        }
     
    }
}
