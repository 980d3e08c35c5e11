/*
 * Shows the world map panel. It has one element per user world map in the user service's order,
 * one flag per map, and one plane for each available investor. Init builds the elements and the
 * flag lookup once; every call then refreshes element data, adds planes for newly available
 * investors, and updates the key and clear counts. Update moves the planes every frame by
 * interpolating between route flags according to cooldown progress, and puts the investor with the
 * least remaining cooldown in the header. Element button clicks unlock a map, travel to it, or
 * explain why it is unavailable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;
using IXNETEC.Business;

namespace IXNETEC.Views
{
    public class WorldMapView : BasePanelView
    {
        public Image ImageHeader;
        public Image ImageInvestorHead;
        public Text TextDestinationPlace;
        public Text TextRemainTime;
        public Text TextTotalCurrency;
        public LayoutGroup Grid;
        public GameObject WorldElementPrefab;
        public FlagObject[] FlagList;
        public Image ImageMap;
        public GameObject PlaneViewPrefab;
        public GameObject OfficePreparingPanel;
        public Text TextClearCount;
        public Text TextTotalKey;

        /// <summary>
        /// This list runs parallel to the ordered world map ID list: element i shows the map with
        /// ID idList[i].
        /// </summary>
        private List<WorldMapElementView> _elementList;
        /// <summary>
        /// The key is the world map ID, taken from each flag's FlagIndex value, and plane
        /// positioning reads flag positions through it.
        /// </summary>
        private Dictionary<int, Image> _worldMapIdToFlagDictionary;
        private bool _init = false;
        /// <summary>
        /// The key is the investor ID. Planes are only ever added.
        /// </summary>
        private Dictionary<int, WorldMapPlaneView> _imgPlaneDictionary;

        public void Init()
        {
            var orderedWorldMapIdList = UserService.GetOrderedUserWorldMapId();
            // The element count is fixed on the first call. UpdateElementList indexes _elementList
            // by the current list, so that list must not grow beyond the first count.
            if (!_init)
            {
                _elementList = new List<WorldMapElementView>();
                
                var worldGridCount = orderedWorldMapIdList.Count;
                for (var i = 0; i < worldGridCount; i++)
                {
                    GameObject element = Instantiate(WorldElementPrefab);
                    element.transform.SetParent(Grid.transform);
                    element.transform.localScale = Vector3.one;
                    WorldMapElementView wmev = element.GetComponent<WorldMapElementView>();
                    _elementList.Add(wmev);

                }

                _worldMapIdToFlagDictionary = new Dictionary<int, Image>();
                foreach (var flag in FlagList)
                {
                    // The enum value is the world map ID; for example, Japan = 2 maps to world map
                    // 2. Flags of missing or hidden maps are hidden but still entered, so plane
                    // lookups by ID still find them.
                    int id = (int) flag.Name;
                    _worldMapIdToFlagDictionary[id] = flag.Flag;

                    WorldMap wm = UserService.GetWorldMap(id);
                    if (wm == null || wm.IsHidden)
                    {
                        flag.Flag.gameObject.SetActive(false);
                    }
                }

                _init = true;
            }
            
            UpdateElementList(orderedWorldMapIdList);
            
            InitPlane();
            OfficePreparingPanel.gameObject.SetActive(false);
            
            UpdateKeyAmount();
            UpdateTranslateText();
        }

        private void UpdateKeyAmount()
        {
            TextTotalKey.text = UserService.UserData.UserKey.ToString();

            // Counts the elements whose map has its key earned; for example, 3 of 5 shows "3/5".
            int availableKey = 0;
            for (int i = 0; i < _elementList.Count; i++)
            {
                var uwm = _elementList[i].GetUserWorldMap();
                if (uwm != null && uwm.IsKeyEarned)
                {
                    availableKey++;    
                }
            }
            TextClearCount.text = string.Format("{0}/{1}", availableKey, _elementList.Count);
        }

        private void InitPlane()
        {
            if (_imgPlaneDictionary == null)
            {
                _imgPlaneDictionary = new Dictionary<int, WorldMapPlaneView>();
            }
            
            var availUserInvestorIdList = UserService.AvailUserInvestorIdList;
            // The scan runs only when there are more available investors than planes, and it skips
            // investors that already have one.
            if (availUserInvestorIdList.Count > _imgPlaneDictionary.Count)
            {
                for (var i = 0; i < availUserInvestorIdList.Count; i++)
                {
                    if (_imgPlaneDictionary.ContainsKey(availUserInvestorIdList[i]))
                    {
                        continue;
                    }

                    GameObject planeView = Instantiate(PlaneViewPrefab);
                    planeView.transform.SetParent(ImageMap.transform);
                    planeView.transform.localScale = Vector3.one;
                    WorldMapPlaneView wmpv = planeView.GetComponent<WorldMapPlaneView>();
                    _imgPlaneDictionary[availUserInvestorIdList[i]] = wmpv;
                }
            }

            UpdatePlaneLocation();
        }

        private void UpdatePlaneLocation()
        {
            UserInvestor currentUser = null;
            // Tracks the investor with the smallest ActionRemainTime among those in "Cooldown",
            // for the header.
            float minRemainTime = float.MaxValue;
            var availUserInvestorIdList = UserService.AvailUserInvestorIdList;
            for (var i = 0; i < availUserInvestorIdList.Count; i++)
            {
                UserInvestor ui = UserService.GetUserInvestor(availUserInvestorIdList[i]);
                if (_imgPlaneDictionary.ContainsKey(ui.InvestorId))
                {
                    var planeView = _imgPlaneDictionary[ui.InvestorId];
                    if (ui.ActionType == "Cooldown")
                    {
                        if (ui.ActionRemainTime < minRemainTime)
                        {
                            currentUser = ui;
                            minRemainTime = ui.ActionRemainTime;
                        }
                        // Progress runs from 0 to 1 as the cooldown passes. With OrgCoolDownTime
                        // 100 and ActionRemainTime 25, progress is 0.75.
                        float progress = 1f - (ui.ActionRemainTime/ui.OrgCoolDownTime);

                        InvestorLocationData previousData = null;
                        InvestorLocationData currentData = null;
                        // Finds the first route point whose Ratio is at least the progress; the
                        // point before it is the leg start. With ratios 0, 0.5, 1 and progress
                        // 0.75, previous is 0.5 and current is 1. If progress exceeds every ratio,
                        // currentData stays null and the plane is left where it was.
                        for (var j = 0; j < ui.InvestorLocationDataList.Count; j++)
                        {
                            if (ui.InvestorLocationDataList[j].Ratio >= progress)
                            {
                                currentData = ui.InvestorLocationDataList[j];
                                break;
                            }
                            previousData = ui.InvestorLocationDataList[j];
                        }
                        if (currentData != null)
                        {
                            // The first point is already reached, so the plane sits on its flag
                            // with no trail.
                            if (previousData == null)
                            {
                                Image flag = _worldMapIdToFlagDictionary[currentData.WorldMapId];
                                planeView.RectTransform.anchoredPosition = flag.rectTransform.anchoredPosition;
                                planeView.ImageDot.rectTransform.SetWidth(0f);
                            }
                            else
                            {
                                Image currentFlag = _worldMapIdToFlagDictionary[currentData.WorldMapId];
                                Image previousFlag = _worldMapIdToFlagDictionary[previousData.WorldMapId];
                                Vector2 dif = currentFlag.rectTransform.anchoredPosition - previousFlag.rectTransform.anchoredPosition;
                                // Vector2.Angle gives the unsigned angle (0 to 180 degrees)
                                // between left and the leg. Negating it when the leg points up
                                // gives a signed rotation about the z axis.
                                float angle = Vector2.Angle(Vector2.left, dif);
                                if (dif.y > 0)
                                {
                                    angle = -angle;
                                }
                                planeView.RectTransform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
    
                                // This is the fraction of the current leg covered. With previous
                                // 0.5, current 1 and progress 0.75 it is 0.5, so the plane sits
                                // halfway between the two flags.
                                float currentRatio = (progress - previousData.Ratio)/(currentData.Ratio - previousData.Ratio);
                                dif = dif*currentRatio;
                                Vector2 planeLocation = previousFlag.rectTransform.anchoredPosition + dif;
                                planeLocation = new Vector2(planeLocation.x, planeLocation.y);
                                planeView.RectTransform.anchoredPosition = planeLocation;

                                // The dot image stretches across the distance still left to the
                                // current flag.
                                Vector2 dotWidthVector = currentFlag.rectTransform.anchoredPosition - planeLocation;
                                planeView.ImageDot.rectTransform.SetWidth(dotWidthVector.magnitude);
                            }
                        }
                    }
                    else
                    {
                        // Outside cooldown the plane is parked on its target map's flag.
                        Image flag = _worldMapIdToFlagDictionary[ui.TargetWorldMapId];
                        planeView.RectTransform.anchoredPosition = flag.rectTransform.anchoredPosition;
                        planeView.ImageDot.rectTransform.SetWidth(0f);
                    }
                }
            }

            // A null value (no investor in cooldown) hides the header.
            UpdateComingInvestor(currentUser);
        }

        private void UpdateComingInvestor(UserInvestor userInvestor)
        {
            if (userInvestor == null)
            {
                ImageHeader.gameObject.SetActive(false);
                return;
            }
            ImageHeader.gameObject.SetActive(true);
            ImageInvestorHead.sprite = ViewManager.MapAtlas.GetSprite(userInvestor.DisplayIconStr);
            var wm = UserService.GetWorldMap(userInvestor.TargetWorldMapId);
            TextDestinationPlace.text = UserService.GetTranslatedNewMessage(wm.LocationName); 
            // The cast drops the fractional part of the remaining time.
            TextRemainTime.text = Converters.UnitTimerText((int)userInvestor.ActionRemainTime, true, 2);

        }

        private void Update()
        {
            UpdatePlaneLocation();
        }

        private void UpdateElementList(List<int> idList)
        {
            var worldGridCount = idList.Count;
            for (var i = 0; i < worldGridCount; i++)
            {
                // Each element gets the same callback and reports itself with the clicked button
                // index.
                _elementList[i].Init(UserService.GetUserWorldMap(idList[i]), ElementViewCallback);
            }
        }

        private void ElementViewCallback(WorldMapElementView wmev, int clickedBtnIndex)
        {
            // Button index 0 unlocks, 1 travels, and 2 handles a map that cannot be opened yet.
            if (clickedBtnIndex == 0)
            {
                // unlock
                if (wmev != null && wmev.GetUserWorldMap() != null)
                {
                    UserService.UnlockWorldMap(wmev.GetUserWorldMap());
                    TapjoyManager.LogUnlockWorldMapEvent(wmev.GetUserWorldMap().WorldMap.Location);
                    ViewManager.ChangeWorldMap();
                    OnCloseBtnClick();

                    // Once the "WorldMapButton" tutorial is finished, unlocking map 2, 3 or 5
                    // starts that map's start dialog if it has not been finished.
                    if (UserService.IsTutorialFinished("WorldMapButton") && !UserService.IsTutorialFinished("JapanStartDialog") && wmev.GetUserWorldMap().WorldMapId == 2)
                    {
                        UserService.CheckStartTutorial("JapanStartDialog");
                    }
                    if (UserService.IsTutorialFinished("WorldMapButton") && !UserService.IsTutorialFinished("SpookyStartDialog") && wmev.GetUserWorldMap().WorldMapId == 3)
                    {
                        UserService.CheckStartTutorial("SpookyStartDialog");
                    }
                    if (UserService.IsTutorialFinished("WorldMapButton") && !UserService.IsTutorialFinished("EnglandStartDialog") && wmev.GetUserWorldMap().WorldMapId == 5)
                    {
                        UserService.CheckStartTutorial("EnglandStartDialog");
                    }
                }
            }
            else if (clickedBtnIndex == 1)
            {
                // change world map
                if (wmev != null && wmev.GetUserWorldMap() != null)
                {
                    UserService.TravelToNewMap(wmev.GetUserWorldMap(), true);
                    ViewManager.ChangeWorldMap();
                    OnCloseBtnClick();
                }
            }
            else if (clickedBtnIndex == 2)
            {
                // A requirement of "Locked" shows the preparing panel. Any other requirement shows
                // the not-enough-key alert.
                if (wmev.GetUserWorldMap().WorldMap.UnlockRequirement == "Locked")
                {
                    OfficePreparingPanel.gameObject.SetActive(true);
                }
                else
                {
                    ViewManager.AlertPanelView.Show(true);
                    ViewManager.AlertPanelView.Init(UserService.GetTranslatedNewMessage("UI_WorldInfo_NotEnoughKey"), null);    
                }
            }
        }

        public void OnCloseBtnClick()
        {
          SoundManager.PlayButtonGeneral();

            // While the preparing panel is open, the close button only hides it; a second press
            // closes the view.
            if (OfficePreparingPanel.gameObject.activeSelf)
            {
                OfficePreparingPanel.gameObject.SetActive(false);
            }
            else
            {
                Close(true);    
            }
        }

        public override void Close(bool transition = true)
        {
            base.Close(transition);
        }

        [Serializable]
        public class FlagObject
        {
            public FlagIndex Name;
            public Image Flag;
        }

        /// <summary>
        /// These values must match world map IDs, because Init uses them as flag lookup keys.
        /// </summary>
        public enum FlagIndex
        {
            Us = 1,
            Japan = 2,
            Spooky = 3,
            Egypt = 4,
            England = 5
        }
    }
}
