/*
 * Shows one element view per user decoration type in a bottom panel, plus a countdown text for the
 * decoration trader. Init builds the views once, ordered by DecorationType.GetDecorationTypeOrder;
 * later calls only resubscribe the existing views. Each Init also subscribes to the trader's
 * ActionRemainTime and scrolls to the top. Close drops the element and trader subscriptions, and
 * OnWorldMapChanged destroys the views and resets _inited so the next Init rebuilds them.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views{
    public class DecorationMenuPanelView : BaseBottomPanelView {
        /// <summary>
        /// Set on the first Init and cleared by OnWorldMapChanged; it decides whether Init creates
        /// views or resubscribes existing ones.
        /// </summary>
        private bool _inited = false;
        public List<DecorationElementView> List = new List<DecorationElementView> ();
        public LayoutGroup DecorationElementGrid;
        public GameObject DecorationElementPrefab;
        public Text DecorationTraderRemainTimeText;
        System.IDisposable _disUdt;
        UserDecorationTrader _udt;

        public void Init () {

            if (!_inited) {
                _inited = true;
                List = UserService.GetUserDecorationTypeList ()
                    .OrderBy (x => Business.DecorationType.GetDecorationTypeOrder (x.DecorationType))
                    .Select (x => CreateElementView (x)).ToList ();
            } else {
                foreach (var view in List) {
                    view.Resubscribe ();
                }
            }

            _udt = UserService.GetUserDecorationTrader ();
            // Kept in _disUdt so Close can remove this subscription; each Init makes a new one.
            _disUdt = PropertyWeakSubscription.Subscribe (_udt,
                () => _udt.ActionRemainTime, OnActionRemainTimeChanged);
            AddDisposable (_disUdt);
            OnActionRemainTimeChanged ();

            var scrollY = GetComponentInChildren<VerticalLayoutGroup> ().GetComponent<RectTransform> ();
            scrollY.anchoredPosition = new Vector2 (scrollY.anchoredPosition.x, 0);

            UpdateTranslateText ();
        }

        public void OnWorldMapChanged () {
            // Detaches each view before Destroy, because Destroy is deferred and detaching takes
            // the view out of the grid at once.
            if (List == null)
                return;
            for (int i = 0; i < List.Count; i++) {
                List[i].ClearDisposables ();
                List[i].gameObject.transform.SetParent (null);
                Destroy (List[i].gameObject);
            }
            List.Clear ();
            _inited = false;
        }

        public override void UpdateTranslateText () {
            base.UpdateTranslateText ();
            OnActionRemainTimeChanged ();
            for (int i = 0, length = List.Count; i < length; i++) {
                List[i].UpdateTranslateText ();
            }
        }

        public DecorationElementView CreateElementView (UserDecorationType userDecorationType) {
            var go = Instantiate (DecorationElementPrefab);
            go.transform.SetParent (DecorationElementGrid.transform);
            go.transform.localScale = Vector3.one;
            DecorationElementView decorationElementView = go.GetComponent<DecorationElementView> ();
            decorationElementView.Init (userDecorationType);
            return decorationElementView;
        }

        public void OnActionRemainTimeChanged () {
            if (_udt != null) {
                var decorationTrader = _udt;
                // Shows "arrived" when the remaining time is at most 0 or the action is not
                // "Cooldown"; otherwise shows "arrive in" plus the formatted time.
                DecorationTraderRemainTimeText.text = (decorationTrader.ActionRemainTime <= 0 || decorationTrader.ActionType != "Cooldown") ? UserService.GetTranslatedNewMessage ("UI_DecorationSalesman_Arrived") : UserService.GetTranslatedNewMessage ("UI_DecorationSalesman_ArriveIn") + " " + Converters.UnitTimerText (decorationTrader.ActionRemainTime, true, 2);
            }
        }

        public void OnCloseButtonClick () {
            SoundManager.PlayButtonGeneral ();
            ViewManager.ToggleClose (this);
            ViewManager.MenuButtonView.ToggleHighlight (null);
        }

        public override void Close (bool transition = true) {
            foreach (var view in List) {
                view.ClearDisposables ();
            }
            RemoveDisposable (_disUdt);
            base.Close (transition);
        }
    }
}
