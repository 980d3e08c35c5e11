/*
 * Drives the character customisation panel, where the player previews, buys, claims and equips
 * outfit items across four tabs (Accessory, Head, Body, Fire) and edits the player name. Init
 * builds one shared pool of element views, sized once, that every tab refills from the item id
 * list for its type and the player's gender. Tapping an element routes through
 * PlayerCustomElemenetCallback, which sets the buy, claim and lock widgets and previews the item
 * on the animator. CurrentWearDictionary holds the previewed id per type, and CheckWearWhenLeave
 * turns that preview into an equip or a revert whenever a tab is left, including through Close.
 */
using Melsatra;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class PlayerCustomPanelView : BasePanelView
    {
        /// <summary>
        /// Values double as indexes into BtnTap and ImageTapActive and as the ints passed to
        /// OnBtnTapClick, so Accessory through Fire map to 0 through 3.
        /// </summary>
        private enum TapIndex
        {
            None = -1,
            Accessory,
            Head, 
            Body, 
            Fire, 
            Max, 
        }

        [SerializeField]
        public Button BtnBuy;
        [SerializeField]
        public Image ImageBuyCurrency;
        [SerializeField]
        public Text TextBuyAmount;

        [SerializeField]
        public Button BtnClaim;

        /// <summary>
        /// Indexed by (int)TapIndex; SwitchTapOn shows the active image and hides the button for
        /// the selected tab, and does the reverse for the others.
        /// </summary>
        [SerializeField]
        public Button[] BtnTap;
        [SerializeField]
        public Image[] ImageTapActive;

        [SerializeField]
        public Image ImageSkillAmountBg;
        [SerializeField]
        public Text TextSkillAmount;
        [SerializeField]
        public Text TextDesc;
        [SerializeField]
        public Text TextSkillDesc;

        [SerializeField]
        public InputField TextPlayerName;

        [SerializeField]
        public LayoutGroup Grid;
        [SerializeField]
        public GameObject PlayerCustomElementPrefab;
        [SerializeField]
        public ImageCharaterAnimator Animator;

        [SerializeField]
        public Image ImageLock;
        [SerializeField]
        public Image ImageLockCurrency;
        [SerializeField]
        public Text TextLockAmount;
        [SerializeField]
        public Text TextLock;

        /// <summary>
        /// The pool is created lazily so any method can use it before Init has filled it.
        /// </summary>
        private List<PlayerCustomElementView> _playerCustomElementList;
        private List<PlayerCustomElementView> PlayerCustomElementList
        {
            get
            {
                if (_playerCustomElementList == null)
                {
                    _playerCustomElementList = new List<PlayerCustomElementView>();
                }

                return _playerCustomElementList;
            }
        }

        private string _gender;

        /// <summary>
        /// Worked out once from the player's gender on first use and cached for the life of the
        /// view, so every item list and pool size uses the same gender.
        /// </summary>
        private string Gender
        {
            get
            {
                if (_gender == null)
                {
                    _gender = UserService.UserPlayer.IsMale() ? "Male" : "Female";
                }

                return _gender;
            }
        }

        private bool _init = false;

        /// <summary>
        /// Previewed item id per custom type, started at 0 for every type in PlayerCustomTypeArr;
        /// CheckWearWhenLeave also writes 0 when it unequips a slot.
        /// </summary>
        private Dictionary<string, int> _currentWearDictionary;
        private Dictionary<string, int> CurrentWearDictionary
        {
            get
            {
                if (_currentWearDictionary == null)
                {
                    _currentWearDictionary = new Dictionary<string, int>();

                    for (int i = 0, count = Business.PlayerCustomType.PlayerCustomTypeArr.Length; i < count; i++)
                    {
                        var type = Business.PlayerCustomType.PlayerCustomTypeArr[i];
                        _currentWearDictionary[type] = 0;
                    }
                }

                return _currentWearDictionary;
            }
        }

        private const string IdleAnimationName = "idle";

        /// <summary>
        /// The element whose item is shown in the info area and acted on by the buy and claim
        /// buttons; null when nothing on the current tab is selected.
        /// </summary>
        private PlayerCustomElementView _selectedPCEV;
        /// <summary>
        /// Starts at None so the first ChangeTap has no tab to leave.
        /// </summary>
        private PlayerCustomPanelView.TapIndex _currentTap = PlayerCustomPanelView.TapIndex.None;

        /// <summary>
        /// Translation keys for the unlock messages that UpdateUpcInfo shows for locked items.
        /// </summary>
        private const string MaxCoinMsgStr = "UI_PlayerCustom_MaxCoin";
        private const string AchievementMsgStr = "UI_PlayerCustom_Achievement";
        private const string EventMsgStr = "UI_PlayerCustom_LockedByEvent";
        private const string DailyMsgStr = "UI_PlayerCustom_LockedByDailyBonus";

        public void Init()
        {
            // The pool is sized by the largest item count of any type for this gender, for example
            // counts 5, 8, 3 and 6 give 8 elements, so every tab fits in the same pool.
            if (!_init)
            {
                // _init is set to true here, so this block runs only on the first call and the
                // element views are built once.
                _init = true;

                var itemCount = 0;
                for (int i = 0, count = Business.PlayerCustomType.PlayerCustomTypeArr.Length; i < count; i++)
                {
                    var type = Business.PlayerCustomType.PlayerCustomTypeArr[i];

                    var cnt = UserService.GetPlayerCustomItemTypeCount(type, Gender);
                    if (cnt > itemCount)
                    {
                        itemCount = cnt;
                    }
                }

                for (int i = 0; i < itemCount; i++)
                {
                    var go = Instantiate(PlayerCustomElementPrefab);
                    // Elements start inactive; a tab turns on only as many as it has items.
                    go.transform.SetParent(Grid.transform);
                    go.transform.localScale = Vector3.one;
                    var pcev = go.GetComponent<PlayerCustomElementView>();

                    PlayerCustomElementList.Add(pcev);

                    go.SetActive(false);
                }

                // All tab highlights start off; ChangeTap below turns on the Accessory one.
                SwitchTapOn(TapIndex.Accessory, false);
                SwitchTapOn(TapIndex.Head, false);
                SwitchTapOn(TapIndex.Body, false);
                SwitchTapOn(TapIndex.Fire, false);
            }

            // Every call resets the name field, texts and preview to the saved state and reopens
            // the Accessory tab.
            TextPlayerName.text = UserService.UserData.PlayerName;

            UpdateTranslateText();
            // The background layer is hidden after the reset, since only the Fire tab shows it.
            ResetCharacterToSavedCloth();
            Animator.BgSprite.gameObject.SetActive(false);
            ChangeTap(TapIndex.Accessory);
        }

        /// <summary>
        /// Puts every type's equipped item back on the preview without replaying per item, then
        /// plays the idle animation once at the end.
        /// </summary>
        private void ResetCharacterToSavedCloth()
        {
            for (int i = 0, count = Business.PlayerCustomType.PlayerCustomTypeArr.Length; i < count; i++)
            {
                var type = Business.PlayerCustomType.PlayerCustomTypeArr[i];

                var playerCustomId = UserService.GetWearedPlayerCustomIdByType(type);
                WearPlayerCustom(playerCustomId, false);
            }

            Animator.Play(IdleAnimationName, true, 0);
        }

        /// <summary>
        /// Changes only the preview, never the saved equipment; an id with no user item leaves both
        /// the dictionary and the animator unchanged.
        /// </summary>
        private void WearPlayerCustom(int playerCustomId, bool play = true)
        {
            var spriteNameList = UserService.GetPlayerCustomAnimationSpriteName(playerCustomId, IdleAnimationName);
            var upc = UserService.GetUserPlayerCustom(playerCustomId);
            if (upc != null)
            {
                CurrentWearDictionary[upc.PlayerCustom.Type] = playerCustomId;
                AssignCharacterAnimation(upc.PlayerCustom.Type, spriteNameList, play);
            }
        }

        /// <summary>
        /// Puts the item's sprites into the idle animation: Accessory, Head and Body replace parts
        /// of the "body" track, Fire replaces the "bg" track.
        /// </summary>
        private void AssignCharacterAnimation(string type, string[] spriteStrArr, bool play = true)
        {
            var animationInfo = Animator.GetAnimationInfo(IdleAnimationName);
            // A null sprite list clears the accessory layer only; for other types the previous
            // sprites stay.
            if (spriteStrArr == null)
            {
                if (type == "Accessory")
                {
                    Animator.AccessorySprite.gameObject.SetActive(false);
                    animationInfo.AssignSprite("body", "accessory", null);
                }
                return;
            }

            // Sprite names are looked up in the map atlas in order, so frame order follows the
            // name list.
            var spriteArr = new Sprite[spriteStrArr.Length];
            for (int i = 0, count = spriteStrArr.Length; i < count; i++)
            {
                spriteArr[i] = ViewManager.MapAtlas.GetSprite(spriteStrArr[i]);
            }
            

            if (type == "Accessory")
            {
                Animator.AccessorySprite.gameObject.SetActive(true);
                animationInfo.AssignSprite("body", "accessory", spriteArr);
            }
            else if (type == "Head")
            {
                Animator.HeadSprite.gameObject.SetActive(true);
                animationInfo.AssignSprite("body", "head", spriteArr);
            }
            else if (type == "Body")
            {
                Animator.BodySprite.gameObject.SetActive(true);
                animationInfo.AssignSprite("body", "body", spriteArr);
            }
            else if (type == "Fire")
            {
                Animator.BgSprite.gameObject.SetActive(true);
                animationInfo.AssignSprite("bg", "bg", spriteArr);
            }

            // UpdateSprite runs before an optional replay so the new frames are used at once.
            Animator.UpdateSprite();

            if (play)
            {
                Animator.Play(IdleAnimationName, true, 0);
            }
        }

        /// <summary>
        /// Refreshes each pooled element and then the info text of the selection, which is built
        /// from translated messages.
        /// </summary>
        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();

            for (int i = 0, count = PlayerCustomElementList.Count; i < count; ++i)
            {
                PlayerCustomElementList[i].UpdateTranslateText();
            }

            if (_selectedPCEV != null)
            {
                UpdateUpcInfo(_selectedPCEV.GetUserPlayerCustom());
            }
        }

        public void OnBtnCloseClick()
        {
            SoundManager.PlayButtonGeneral();
            this.Close();
        }

        /// <summary>
        /// Leaving the tab first lets CheckWearWhenLeave equip or revert the preview of the open
        /// tab before the panel closes.
        /// </summary>
        public override void Close(bool transition = true)
        {
            ChangeTap(TapIndex.None);
            Animator.Stop();
            // The name is saved only when it differs from the stored one; the easter egg check
            // then runs only when no tutorial is active.
            if (TextPlayerName.text != UserService.UserData.PlayerName)
            {
                UserService.UserData.PlayerName = TextPlayerName.text;
                Models.UserDataDao.Save(UserService.UserData);

                if (!UserService.IsAnyTutorialActive())
                {
                    // The callback runs with a trader; it closes all panels, turns off the graphic
                    // raycaster and shows the trader overlay.
                    UserService.CheckAndClaimEasterEgg(TextPlayerName.text, (trader) => {
                        ViewManager.CloseAllPanel();
                        ViewManager.EnableGraphicRaycaster(false);
                        ViewManager.EarnTraderOverlayView.Show();
                        ViewManager.EarnTraderOverlayView.Init(trader);

                        // update trader count for trader menu panel
                        ViewManager.TraderMenuPanelView.UpdateTraderCount();

                        TapjoyManager.TrackEvent("get_trader_merdinus", 1);

                    });
                }
            }

            base.Close(transition);
        }

        public void OnBtnClaimClick()
        {
            SoundManager.PlayButtonGeneral();
            if (_selectedPCEV != null)
            {
                var upc = _selectedPCEV.GetUserPlayerCustom();
                // Claim goes through only while CanClaim holds, and the button hides right after
                // so the item is not claimed twice.
                if (upc.CanClaim())
                {
                    UserService.ClaimPlayerCustom(_selectedPCEV.GetUserPlayerCustom().PlayerCustomId);
                    _selectedPCEV.Select();

                    BtnClaim.gameObject.SetActive(false);
                }
            }
        }

        public void OnBtnBuyClick()
        {
            SoundManager.PlayButtonGeneral();
            if (_selectedPCEV != null)
            {
                var upc = _selectedPCEV.GetUserPlayerCustom();

                // Claim-type items can't be bought here; they only go through the claim button.
                if (!upc.PlayerCustom.IsClaimCustom())
                {
                    if (UserService.CanSpendCurrency(upc.PlayerCustom.UnlockType, upc.PlayerCustom.GetIntUnlockValue()))
                    {
                        UserService.BuyPlayerCustom(upc.PlayerCustomId);
                        _selectedPCEV.Select();

                        BtnBuy.gameObject.SetActive(false);

                        TapjoyManager.LogGetPlayerCustom(upc.PlayerCustom);
                    }
                    else
                    {
                        // Only a Gem shortfall opens the currency store with the needed amount;
                        // for other currencies the callback shows a lock in place of the buy
                        // button, so this branch does nothing for them.
                        if (upc.PlayerCustom.UnlockType == "Gem")
                        {
                            ViewManager.CurrencyStorePanelView.Show();
                            ViewManager.CurrencyStorePanelView.Init(upc.PlayerCustom.UnlockType, upc.PlayerCustom.GetIntUnlockValue());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Any index outside Accessory to Fire, such as -1 or 4, falls back to the Accessory tab.
        /// </summary>
        public void OnBtnTapClick(int index)
        {
            switch (index)
            {
                case (int)TapIndex.Accessory:
                    {
                        ChangeTap(TapIndex.Accessory);
                    }
                    break;
                case (int)TapIndex.Head:
                    {
                        ChangeTap(TapIndex.Head);
                    }
                    break;
                case (int)TapIndex.Body:
                    {
                        ChangeTap(TapIndex.Body);
                    }
                    break;
                case (int)TapIndex.Fire:
                    {
                        ChangeTap(TapIndex.Fire);
                    }
                    break;
                default:
                    {
                        ChangeTap(TapIndex.Accessory);
                    }
                    break;
            }
        }

        /// <summary>
        /// The old tab's leave handler runs before the new tab's enter handler, so the old preview
        /// is committed or reverted before the pool is refilled; passing None only leaves.
        /// </summary>
        private void ChangeTap(TapIndex index)
        {
            switch (_currentTap)
            {
                case TapIndex.Accessory:
                    {
                        OnLeaveTapAccessory();
                    }
                    break;
                case TapIndex.Head:
                    {
                        OnLeaveTapHead();
                    }
                    break;
                case TapIndex.Body:
                    {
                        OnLeaveTapBody();
                    }
                    break;
                case TapIndex.Fire:
                    {
                        OnLeaveTapFire();
                    }
                    break;
            }

            _currentTap = index;

            switch (_currentTap)
            {
                case TapIndex.Accessory:
                    {
                        OnEnterTapAccessory();
                    }
                    break;
                case TapIndex.Head:
                    {
                        OnEnterTapHead();
                    }
                    break;
                case TapIndex.Body:
                    {
                        OnEnterTapBody();
                    }
                    break;
                case TapIndex.Fire:
                    {
                        OnEnterTapFire();
                    }
                    break;
            }
        }

        private void SwitchTapOn(TapIndex index, bool on)
        {
            // The bounds check lets missing serialised entries pass without an exception.
            if (index > TapIndex.None)
            {
                if ((int)index < ImageTapActive.Length && (int)index < BtnTap.Length)
                {
                    ImageTapActive[(int)index].gameObject.SetActive(on);
                    BtnTap[(int)index].gameObject.SetActive(!on);
                }
            }
        }

        /// <summary>
        /// Hides every pooled element and drops the selection; the preview and
        /// CurrentWearDictionary stay as they are.
        /// </summary>
        private void SwitchOffAllElement()
        {
            for (int i = 0, count = PlayerCustomElementList.Count; i < count; i++)
            {
                PlayerCustomElementList[i].gameObject.SetActive(false);
            }

            if (_selectedPCEV != null)
            {
                _selectedPCEV.Deselect();
            }
            _selectedPCEV = null;
        }

        private void UpdateElementView(List<int> itemList)
        {
            // Scrolls the grid back to the top so a new tab starts at its first item.
            var rt = Grid.GetComponent<RectTransform>();
            if (rt != null)
            {
                rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, 0.0f);
            }

            // Action widgets start hidden; they come back only when an element is tapped.
            BtnClaim.gameObject.SetActive(false);
            BtnBuy.gameObject.SetActive(false);
            ImageLock.gameObject.SetActive(false);

            if (itemList == null)
            {
                SwitchOffAllElement();
                return;
            }
            
            var listCount = itemList.Count;
            var elementCount = PlayerCustomElementList.Count;

            // Items beyond the pool size are not shown; the loop stops at the last pooled element.
            for (int i = 0; i < listCount; i++)
            {
                if (i < elementCount)
                {
                    var upc = UserService.GetUserPlayerCustom(itemList[i]);
                    if (upc != null && upc.PlayerCustomId == 453)
                    {
                        Debug.Log("fuck you");
                    }
                    if (upc != null)
                    {
                        // An unowned event item is skipped and its element at index i stays
                        // inactive.
                        if (UserService.IsEventItem("PlayerCustom", upc.PlayerCustomId) && !upc.IsOwned())
                        {
                        }
                        else
                        {
                            PlayerCustomElementList[i].Init(upc, PlayerCustomElemenetCallback);
                            PlayerCustomElementList[i].gameObject.SetActive(true);

                            // The item marked as worn becomes the selection and fills the info
                            // area.
                            if (upc.Wear)
                            {
                                _selectedPCEV = PlayerCustomElementList[i];
                                UpdateUpcInfo(upc);
                            }
                        }
                    }
                }
                else
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Handles a tap on an element and decides between undoing a preview and selecting a new
        /// item.
        /// </summary>
        private void PlayerCustomElemenetCallback(PlayerCustomElementView ev)
        {
            // Tapping the selection again matters only for unowned items: the preview goes back to
            // the equipped item and the selection moves to that item's element; tapping an owned
            // selection again changes nothing.
            if (_selectedPCEV == ev)
            {
                // if selection is claim and same items, deselect
                if (!_selectedPCEV.GetUserPlayerCustom().IsOwned())
                {
                    _selectedPCEV.Deselect();

                    var playerCustomId = UserService.GetWearedPlayerCustomIdByType(_selectedPCEV.GetUserPlayerCustom().PlayerCustom.Type);
                    WearPlayerCustom(playerCustomId);

                    // Only active elements are searched, because inactive ones may still hold
                    // items from another tab.
                    for (int i = 0, count = PlayerCustomElementList.Count; i < count; i++)
                    { 
                        if (PlayerCustomElementList[i].isActiveAndEnabled && PlayerCustomElementList[i].GetUserPlayerCustom().PlayerCustomId == playerCustomId)
                        {
                            _selectedPCEV = PlayerCustomElementList[i];
                            _selectedPCEV.Select();
                            UpdateUpcInfo(_selectedPCEV.GetUserPlayerCustom());
                            break;
                        }
                    }

                    BtnClaim.gameObject.SetActive(false);
                    BtnBuy.gameObject.SetActive(false);
                    ImageLock.gameObject.SetActive(false);
                }
            }
            else
            {
                if (_selectedPCEV != null)
                {
                    _selectedPCEV.Deselect();
                }

                _selectedPCEV = ev;
                _selectedPCEV.Select();

                var upc = _selectedPCEV.GetUserPlayerCustom();
                UpdateUpcInfo(upc);

                BtnClaim.gameObject.SetActive(false);
                BtnBuy.gameObject.SetActive(false);
                ImageLock.gameObject.SetActive(false);
                // Button state by case: claimable shows Claim; unowned claim-type shows a lock
                // with text; unowned buyable shows Buy with currency icon and amount.
                if (upc.CanClaim())
                {
                    BtnClaim.gameObject.SetActive(true);
                }
                else if (!upc.IsOwned())
                {
                    if (upc.PlayerCustom.IsClaimCustom())
                    {
                        ImageLock.gameObject.SetActive(true);
                        ImageLockCurrency.gameObject.SetActive(false);
                        TextLockAmount.gameObject.SetActive(false);
                        TextLock.gameObject.SetActive(true);
                    }
                    else
                    {
                        BtnBuy.gameObject.SetActive(true);

                        ImageBuyCurrency.sprite = ViewManager.UIAtlas.GetSprite(UserService.GetCurrencyIconName(upc.PlayerCustom.UnlockType));
                        TextBuyAmount.text = upc.PlayerCustom.GetIntUnlockValue().ShortenNumberText();

                        // Gem items keep the Buy button even when unaffordable, because
                        // OnBtnBuyClick then opens the store; other currencies swap it for a lock
                        // that copies the same icon and amount.
                        if (upc.PlayerCustom.UnlockType != "Gem")
                        {
                            if (!UserService.CanSpendCurrency(upc.PlayerCustom.UnlockType, upc.PlayerCustom.GetIntUnlockValue()))
                            {
                                BtnBuy.gameObject.SetActive(false);
                                ImageLock.gameObject.SetActive(true);
                                ImageLockCurrency.gameObject.SetActive(true);
                                TextLockAmount.gameObject.SetActive(true);
                                TextLock.gameObject.SetActive(false);

                                ImageLockCurrency.sprite = ImageBuyCurrency.sprite;
                                TextLockAmount.text = TextBuyAmount.text;
                            }
                        }
                    }
                }
                
                // Any newly selected item, owned or not, is previewed; leaving the tab later
                // decides whether it is equipped.
                WearPlayerCustom(upc.PlayerCustomId);
            }

            // Forces a layout pass so the buttons and texts shown or hidden above appear in the
            // same frame.
            Canvas.ForceUpdateCanvases();
        }

        /// <summary>
        /// Shows the skill for owned, buyable or claimable items, and otherwise shows why the item
        /// is locked.
        /// </summary>
        private void UpdateUpcInfo(Business.UserPlayerCustom upc)
        {
            if (upc != null)
            {
                if (upc.IsOwned() || !upc.PlayerCustom.IsClaimCustom() || upc.CanClaim())
                {
                    if (upc.PlayerCustom.PlayerCustomSkill == null)
                    {
                        ImageSkillAmountBg.gameObject.SetActive(false);
                        TextDesc.text = TextSkillDesc.text = TextSkillAmount.text = string.Empty;
                    }
                    else
                    {
                        ImageSkillAmountBg.gameObject.SetActive(true);
                        var desc = UserService.GetTranslatedNewMessage(upc.PlayerCustom.PlayerCustomSkill.Description);
                        var amount = upc.PlayerCustom.SkillAmount;
                        // The description shows the absolute amount, so -15 shows as 15 in the
                        // text, while the amount label keeps the sign: 20 gives "+20%", and a
                        // negative amount keeps its own minus sign.
                        var val = Mathf.Abs((float)amount);

                        TextDesc.text = string.Empty;
                        TextSkillDesc.text = desc.Replace("[AMOUNT]", val.ToString());
                        TextSkillAmount.text = amount < 0 ? string.Format("{0:0.0}%", amount.ToString()) : string.Format("+{0}%", amount);
                    }
                }
                else
                {
                    ImageSkillAmountBg.gameObject.SetActive(false);
                    TextSkillAmount.text = string.Empty;

                    var str = string.Empty;
                    // Unlock types not listed below leave the description empty.
                    if (upc.PlayerCustom.UnlockType == "Max Coin")
                    {
                        str = UserService.GetTranslatedNewMessage(MaxCoinMsgStr);

                        str = string.Format(str, upc.PlayerCustom.GetIntUnlockValue().ShortenNumberText());
                    }
                    else if (upc.PlayerCustom.UnlockType == "Event")
                    {
                        str = UserService.GetTranslatedNewMessage(EventMsgStr);
                    }
                    else if (upc.PlayerCustom.UnlockType == "Achievement")
                    {
                        // [ACHIEVEMENT]_[AMOUNT]
                        var valArr = upc.PlayerCustom.UnlockValue.Split('_');

                        // The unlock value needs exactly two parts split on '_'; otherwise the
                        // message stays empty, and if the achievement isn't found the template is
                        // shown with no title filled in.
                        if (valArr.Length == 2)
                        {
                            str = UserService.GetTranslatedNewMessage(AchievementMsgStr);

                            var achievement = UserService.GetAchievementByName(valArr[0]);
                            if (achievement != null)
                            {
                                str = string.Format(str, UserService.GetTranslatedNewMessage(achievement.AchievementTitleId));
                            }
                        }
                    }
                    else if (upc.PlayerCustom.UnlockType == "Daily")
                    {
                        str = UserService.GetTranslatedNewMessage(DailyMsgStr);
                    }

                    TextDesc.text = str;
                    TextSkillDesc.text = string.Empty;
                }
            }
        }

        /// <summary>
        /// Each enter handler lights its tab and fills the pool with that type's item ids for the
        /// player's gender.
        /// </summary>
        private void OnEnterTapAccessory()
        {
            SwitchTapOn(TapIndex.Accessory, true);
            var itemList = UserService.GetPlayerCustomIdListByType("Accessory", Gender);
            UpdateElementView(itemList);
        }

        private void OnLeaveTapAccessory()
        {
            SwitchTapOn(TapIndex.Accessory, false);
            SwitchOffAllElement();
            CheckWearWhenLeave("Accessory");
        }

        private void OnEnterTapHead()
        {
            SwitchTapOn(TapIndex.Head, true);
            var itemList = UserService.GetPlayerCustomIdListByType("Head", Gender);
            UpdateElementView(itemList);
        }

        private void OnLeaveTapHead()
        {
            SwitchTapOn(TapIndex.Head, false);
            SwitchOffAllElement();
            CheckWearWhenLeave("Head");
        }

        private void OnEnterTapBody()
        {
            SwitchTapOn(TapIndex.Body, true);
            var itemList = UserService.GetPlayerCustomIdListByType("Body", Gender);
            UpdateElementView(itemList);
        }

        private void OnLeaveTapBody()
        {
            SwitchTapOn(TapIndex.Body, false);
            SwitchOffAllElement();

            CheckWearWhenLeave("Body");
        }

        /// <summary>
        /// Fire shows the background layer only while its tab is open.
        /// </summary>
        private void OnEnterTapFire()
        {
            SwitchTapOn(TapIndex.Fire, true);
            var itemList = UserService.GetPlayerCustomIdListByType("Fire", Gender);
            UpdateElementView(itemList);

            Animator.BgSprite.gameObject.SetActive(true);
        }

        private void OnLeaveTapFire()
        {
            // Here the preview is committed before the background is hidden and the pool cleared;
            // that order doesn't matter because SwitchOffAllElement doesn't touch
            // CurrentWearDictionary.
            CheckWearWhenLeave("Fire");

            Animator.BgSprite.gameObject.SetActive(false);
            SwitchTapOn(TapIndex.Fire, false);
            SwitchOffAllElement();
        }

        /// <summary>
        /// Turns the tab's preview into saved equipment: an owned previewed item is equipped, an
        /// unowned one reverts to the equipped item, and an id with no user item clears and
        /// unequips the slot. Example: preview 12 and equipped 7 equips 12 if it is owned,
        /// otherwise the preview goes back to 7.
        /// </summary>
        private void CheckWearWhenLeave(string type)
        {
            var idInPreview = CurrentWearDictionary[type];
            
            var wearingId = UserService.GetWearedPlayerCustomIdByType(type);
            if (idInPreview != wearingId)
            {
                var upc = UserService.GetUserPlayerCustom(idInPreview);
                if (upc != null)
                {
                    if (upc.IsOwned())
                    {
                        UserService.EquipPlayerCustom(idInPreview);
                        // TriggerEquip is set after each change to saved equipment, on both the
                        // equip and unequip branches.
                        UserService.UserPlayer.TriggerEquip = true;
                    }
                    else
                    {
                        CurrentWearDictionary[type] = wearingId;
                        WearPlayerCustom(wearingId);
                    }
                }
                else
                {
                    CurrentWearDictionary[type] = 0;
                    UserService.UnequipPlayerCustom(type);

                    UserService.UserPlayer.TriggerEquip = true;
                }
            }
        }
    }
}
