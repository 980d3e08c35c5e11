/*
 * Builds the decoration switch menu for one slot type. Init destroys the previous rows, filters
 * the user's decorations, orders them by Sequence and creates one SwitchDecorationElementView per
 * match. The List of rows is then used to refresh translations and buy-button backgrounds, and on
 * Close to drop each row's subscriptions.
 */
using IXNETEC.Business;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using IXNETEC.Services;

namespace IXNETEC.Views
{
    public class SwitchDecorationMenuPanelView : BasePanelView
    {
        private UserDecorationType _currYdt;
        public List<SwitchDecorationElementView> List = new List<SwitchDecorationElementView>();
        public Text DecorationTypeText;
        public LayoutGroup SwitchDecorationElementGrid;
        public GameObject SwitchDecorationElementPrefab;

        public void Init(UserDecorationType targetUserDecorationType)
        {
            _currYdt = targetUserDecorationType;

            // Rows from an earlier Init are disposed and destroyed before List is replaced below.
            for (var i = 0; i < List.Count; i++)
            {
                if (List[i] != null)
                {
                    List[i].Dispose();
                    Destroy(List[i].gameObject);
                }
            }

            foreach (var x in UserService.UserDecorationList)
            {
                if (x.Decoration == null)
                {
                    Debug.Log(x.DecorationId +" is null");
                }
            }

            // A decoration is listed when it matches the slot's type and is either owned or
            // matches world map 0. In the world-map case it must also be map 1 while
            // IsOldUserBefore1_3_0 holds, or be a NewPlayerOnly item.
            List = UserService.UserDecorationList.Where(
                x => x.Decoration.DecorationType == targetUserDecorationType.DecorationType &&
                     (x.Owned ||
                      (UserService.IsMatchWorldMap(x.Decoration.WorldMapId, 0) && ((UserService.IsOldUserBefore1_3_0() && x.Decoration.WorldMapId == 1) || x.Decoration.NewPlayerOnly)))
                    ).
                OrderBy(x => x.Decoration.Sequence).Select(x => CreateElementView(x, targetUserDecorationType)).ToList();
            // Started as a coroutine; it refreshes every row's buy-button background once.
            StartCoroutine(UpdateInfo());

            UpdateTranslateText();
            UnityCallSDK.Instance.Ad_ReplaceBuild();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();

            for (var i = 0; i < List.Count; i++)
            {
                if (List[i] != null)
                {
                    List[i].UpdateTranslateText();
                }
            }
            // _currYdt is null until the first Init, so the title is skipped until then.
            if (_currYdt != null)
            {
                DecorationTypeText.text = UserService.GetTranslatedNewMessage("UI_Decoration_Switch") + " " + UserService.GetTranslatedNewMessage(DecorationType.GetDecorationTypeKey(_currYdt.DecorationType));
            }
        }

        private IEnumerator UpdateInfo()
        {
            UpdateButtonBackground();
            yield return new WaitForSeconds(0.2f);
        }

        public void UpdateButtonBackground()
        {
            foreach (var view in List)
            {
                if (view != null)
                {
                    view.UpdateButtonBackground();
                }
            }
        }

        public SwitchDecorationElementView CreateElementView(UserDecoration userDecoration, UserDecorationType userDecorationType)
        {
            var chinese = UserService.GetTranslatedNewMessage(userDecoration.Decoration.Name);
            // A translated name containing any of these terms yields null instead of a row, so
            // List can hold nulls; every loop over List checks for them.
            if (chinese.Contains("国旗") || chinese.Contains("区旗") || chinese.Contains("意大洛斯") || chinese.Contains("巨龙之国") || chinese.Contains("镰刀"))
            {
                return null;
            }
            var go = Instantiate(SwitchDecorationElementPrefab);
            // Parented to the grid's transform so the layout group positions it; the scale is
            // reset to one after parenting.
            go.transform.SetParent(SwitchDecorationElementGrid.transform);
            go.transform.localScale = Vector3.one;
            var panelView = go.GetComponent<SwitchDecorationElementView>();
            panelView.Init(userDecoration, userDecorationType);
            return panelView;
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }

        public override void Close(bool transition = true)
        {
            foreach (var view in List)
            {
                if (view != null)
                {
                    // Row subscriptions are dropped before closing so the rows stop reacting to
                    // changes while the menu is shut.
                    view.ClearDisposables();
                }
            }
            base.Close(transition);
        }
    }
}
