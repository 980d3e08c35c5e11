/*
 * Shows the player skill menu: one element view per qualifying skill, a coin-per-tap label and a
 * player customization button. Init builds the element views on its first call and only
 * resubscribes them on later calls. Close clears the element subscriptions, so Init must run again
 * before the panel is reused. When more skills qualify than there are views, OnWorldMapChanged
 * destroys the views and resets the built flag, so the next Init rebuilds the list. While the
 * panel is active, a coroutine polls the tap value every 0.2 seconds and rewrites the label only
 * when the value changes.
 */
using DG.Tweening;
using Melsatra;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Business;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class PlayerSkillMenuPanelView : BaseBottomPanelView
    {
        public LayoutGroup SkillElementGrid;
        public GameObject SkillElementPrefab;
        public Text CoinTapText;
        public GameObject PlayerCustomButton;
        public Image TextSprite;
        public Text TextTitle;
        public RectTransform PlayerContainer1;
        public RectTransform PlayerContainer2;
        public Image PlayerHead1;
        public Image PlayerBody1;
        public Image PlayerAccessory1;
        public Image PlayerHead2;
        public Image PlayerBody2;
        public Image PlayerAccessory2;
        public List<PlayerSkillElementView> List = new List<PlayerSkillElementView>();
        /// <summary>
        /// A value of -1 means no coin value has been shown yet, so UpdateTranslateText does not
        /// write the label.
        /// </summary>
        private int _lastCoin = -1;
        private ToggleScrollRect _scrollRect;
        private bool _inited = false;
        
        /// <summary>
        /// Caches the translated format string; UpdateTranslateText sets it to null so the next
        /// read fetches it in the current language.
        /// </summary>
        private string _earnText;

        private string EarnText
        {
            get
            {
                if (_earnText == null)
                {
                    _earnText = UserService.GetTranslatedNewMessage("UI_Skill_EarnPerTap");
                }
                return _earnText;
            }
        }

        public void Init()
        {
            if (!_inited)
            {
                _inited = true;
                // Three skill ids are excluded; the rest must be displayed in the menu and are
                // ordered by SkillId, which sets the order of the elements in the grid.
                var finalIter = UserService.UserSkillDictionary.Values.Where(x => x.SkillId != 102 && x.SkillId != 104 && x.SkillId != 103 && x.Skill.DisplayLocation == "Menu").OrderBy(x => x.SkillId);
                List = finalIter.Select(x => CreateElementView(x)).ToList();
                _scrollRect = GetComponentInChildren<ToggleScrollRect>();
            }
            else
            {
                // On a later Init the views already exist, but Close cleared their subscriptions,
                // so they are subscribed again.
                foreach (var item in List)
                {
                    item.Resubscribe();
                }
            }

            // Each element is shown only when its skill matches the current world map; elements
            // without a UserSkill keep their current active state.
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].UserSkill != null)
                {
                    List[i].gameObject.SetActive(UserService.IsMatchWorldMap(List[i].UserSkill.WorldMapId, 0));
                }
            }

            AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserData, () => UserService.UserData.TriggerCurrentLearning, OnUserLearningChanged));

            // Stopping all coroutines first keeps repeated Init calls from running more than one
            // polling loop.
            StopAllCoroutines();
            StartCoroutine(UpdateCoinTapText());

            // Scrolls the list content back to the top.
            var rect = GetComponentInChildren<VerticalLayoutGroup>().GetComponent<RectTransform>();
            rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, 0);

            // The method is invoked by its name, so renaming UpdateEnableScrollRect would silently
            // stop this delayed call.
            Invoke("UpdateEnableScrollRect", 0.2f);

            UpdateTranslateText();

            PlayerCustomButton.SetActive(UserService.IsTutorialFinished("FinishDialog"));

            if (PlayerCustomButton.activeSelf)
            {
                AnimatedPlayerCustomButton();
            }

        }
        
        public void OnWorldMapChanged()
        {
            var finalIter = UserService.UserSkillDictionary.Values.Where(x => x.SkillId != 102 && x.SkillId != 104 && x.SkillId != 103 && x.Skill.DisplayLocation == "Menu");
            // The list is torn down only when more skills now qualify, for example 5 views but 7
            // matching skills; with equal or fewer, Init just toggles visibility.
            if (List != null && List.Count < finalIter.Count() ) 
            {
                _inited = false;
                for (int i = 0; i < List.Count; i++)
                {
                    List[i].ClearDisposables();
                    // Destroy only takes effect at the end of the frame, so detaching first
                    // removes the object from the grid layout at once.
                    List[i].gameObject.transform.SetParent(null);
                    Destroy(List[i].gameObject);
                }
                List.Clear();
            }
        }

        private void AnimatedPlayerCustomButton()
        {
            AssignSprite(PlayerHead2, UserService.GetRandomPlayerCustomDisplayImageName("Male", "Head"));
            AssignSprite(PlayerBody2, UserService.GetRandomPlayerCustomDisplayImageName("Male", "Body"));
            AssignSprite(PlayerAccessory2, UserService.GetRandomPlayerCustomDisplayImageName("Male", "Accessory"));
            AssignSprite(PlayerHead1, UserService.GetRandomPlayerCustomDisplayImageName("Female", "Head"));
            AssignSprite(PlayerBody1, UserService.GetRandomPlayerCustomDisplayImageName("Female", "Body"));
            AssignSprite(PlayerAccessory1, UserService.GetRandomPlayerCustomDisplayImageName("Female", "Accessory"));

            // Each container drops by 50 units and tweens back over 0.2 seconds; for example, y=10
            // becomes -40 and returns to 10. Container 1 also starts 6 units right and begins 0.1
            // seconds later.
            PlayerContainer2.anchoredPosition = new Vector2(PlayerContainer2.anchoredPosition.x, PlayerContainer2.anchoredPosition.y - 50f);
            PlayerContainer2.DOAnchorPos(new Vector2(PlayerContainer2.anchoredPosition.x, PlayerContainer2.anchoredPosition.y + 50f), 0.2f);
            PlayerContainer1.anchoredPosition = new Vector2(PlayerContainer1.anchoredPosition.x + 6f, PlayerContainer1.anchoredPosition.y - 50f);
            PlayerContainer1.DOAnchorPos(new Vector2(PlayerContainer1.anchoredPosition.x - 6f, PlayerContainer1.anchoredPosition.y + 50f), 0.2f).SetDelay(0.1f);
        }

        private void AssignSprite(Image img, string imgName)
        {
            // A null image name leaves the image as it was.
            if (imgName == null)
            {
                return;
            }
            
            var pos = img.rectTransform.anchoredPosition;
            var spr = ViewManager.MapAtlas.GetSprite(imgName);
            if (spr == null)
            {
                img.gameObject.SetActive(false);
                return;
            }
            else
            {
                img.gameObject.SetActive(true);
            }
            img.sprite = spr;
            var spriteBounds = spr.bounds;
            // The sprite's bounds centre, converted into a normalized pivot, is used so the image
            // is placed by the sprite's own pivot. For example, a centre of 0 gives 0.5, and
            // centre.x=0.5 with extents.x=1 gives 0.25.
            float x = -spriteBounds.center.x / spriteBounds.extents.x / 2 + 0.5f;
            float y = -spriteBounds.center.y / spriteBounds.extents.y / 2 + 0.5f;
            // Sizes the rect to the sprite's pixel size; the saved position is reapplied after the
            // pivot changes.
            img.SetNativeSize();
            img.rectTransform.pivot = new Vector2(x, y);
            img.rectTransform.anchoredPosition = pos;
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            for (int i = 0; i < List.Count; i++)
            {
                List[i].UpdateTranslateText();
            }

            _earnText = null;
            if (_lastCoin > -1)
            {
                CoinTapText.text = string.Format(EarnText, _lastCoin);
            }

            // English shows the sprite title and any other language shows the text title.
            TextTitle.gameObject.SetActive(!UserService.IsEnglish());
            TextSprite.gameObject.SetActive(UserService.IsEnglish());

        }

        IEnumerator UpdateCoinTapText()
        {
            while (true)
            {
                // The int cast truncates the value: Amount 3 times buff 1.5 gives 4.5, which
                // becomes 4.
                var coin = (int)(UserService.CoinTap.CurrentSkillUpgrade.Amount * UserService.CoinTapBuff);
                if (_lastCoin != coin)
                {
                    CoinTapText.text = string.Format(EarnText, coin);
                    _lastCoin = coin;
                }
                yield return new WaitForSeconds(0.2f);
            }
        }

        public void UpdateEnableScrollRect()
        {
            if (null != _scrollRect)
            {
                // The list scrolls only after the skill upgrade tutorial has finished; this runs
                // 0.2 seconds after Init.
                _scrollRect.enabled = UserService.IsTutorialFinished("PlayerSkillUpgrade");
            }
        }

        public PlayerSkillElementView CreateElementView(UserSkill userSkill)
        {
            // SetParent keeps the world scale by default, so the local scale is reset to one
            // afterwards.
            var go = Instantiate(SkillElementPrefab);
            go.transform.SetParent(SkillElementGrid.transform);
            go.transform.localScale = Vector3.one;
            var view = go.GetComponent<PlayerSkillElementView>();
            view.Init(userSkill);
            view.SetUpgradeCallBack(UpgradeSkillCB);
            return view;
        }

        public void UpgradeSkillCB(PlayerSkillElementView psev)
        {
            // The panel closes only when this skill is upgraded and its tutorial has neither
            // started nor finished.
            if (psev != null && psev.UserSkill.SkillId == PlayerSkillId.KatchingMomentButton)      //KatchingMomentButton
            {
                if (!UserService.IsTutorialFinished("KatchingMomentButton") && !UserService.IsTutorialStarted("KatchingMomentButton"))
                {
                    OnCloseButtonClick();
                }
            }
        }

        public void OnUserLearningChanged()
        {
            foreach (var item in List)
            {
                // Hidden elements, such as those for another world map, are not updated.
                if (item.gameObject.activeSelf)
                {
                    item.OnUserLearningChanged();
                }
            }
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            ViewManager.ToggleClose(this);
            ViewManager.MenuButtonView.ToggleHighlight(null);
            // The tutorial step is tracked only once, even though this runs on every close.
            TapjoyManager.TrackTutorialEventOnce("tutorial_step_016_tapcloseplayerskill", 1);
        }

        public override void Close(bool transition = true)
        {
            // Element subscriptions are cleared here and restored by Resubscribe on the next Init.
            foreach (var item in List)
            {
                item.ClearDisposables();
            }

            base.Close(transition);
        }

        public void OnPlayerCustomButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            UnityCallSDK.Instance.Ad_PlayerPage();
            // The panel is shown before it is initialized.
            ViewManager.PlayerCustomPanelView.Show(true);
            ViewManager.PlayerCustomPanelView.Init();
        }
    }
}
