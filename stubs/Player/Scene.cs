// The game's scene for the stand-in: the root objects the code finds by name, with their components
// and the inspector values a job needs. All roots are built inactive and wired, then activated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using IXNETEC.Managers;
using IXNETEC.Views;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Player
{
    public static class Scene
    {
        public const string ApplicationVersion = "1.3.0";

        private static HashSet<Type> _viewManagerFieldTypes;

        /// <summary>
        /// Sets the scene's wiring rules and builds the first scene of the build: the splash
        /// (Opening), which loads the game's MainScene.
        /// </summary>
        public static void Load()
        {
            Engine.SceneNames = new[] { "Opening", "MainScene" };
            Engine.SceneLoader = () => { if (Engine.CurrentSceneIndex == 0) BuildOpening(); else Build(); };
            Engine.IsSceneSingleton = IsSceneSingleton;
            Engine.StartsInactive = StartsInactive;
            Engine.LoadScene();
        }

        private static void BuildOpening()
        {
            Engine.NewSceneObject("Opening", true).AddComponent<Opening>();
        }

        /// <summary>A scene holds one of each panel, manager and view that ViewManager names.</summary>
        private static bool IsSceneSingleton(Type t)
        {
            if (_viewManagerFieldTypes == null)
            {
                _viewManagerFieldTypes = new HashSet<Type>(typeof(ViewManager).GetFields(BindingFlags.Instance | BindingFlags.Public)
                    .Select(f => f.FieldType).Where(t => t.Assembly == typeof(ViewManager).Assembly));
            }
            return t.Name.EndsWith("PanelView", StringComparison.Ordinal) || t.Name.EndsWith("Manager", StringComparison.Ordinal) || _viewManagerFieldTypes.Contains(t);
        }

        /// <summary>Panels start hidden: each is shown by its Show, the bottom menu's too. So do the overlays the code shows with SetActive.</summary>
        private static bool StartsInactive(Type t)
        {
            return typeof(BasePanelView).IsAssignableFrom(t) || typeof(BaseBottomPanelView).IsAssignableFrom(t) || t.Name.EndsWith("OverlayView", StringComparison.Ordinal);
        }

        private static GameObject Tagged(string tag, Transform parent)
        {
            var go = new GameObject(tag);
            go.tag = tag;
            go.transform.SetParent(parent, false);
            return go;
        }

        private static void Build()
        {
            var roots = new List<GameObject>();
            Func<string, Type[], GameObject> root = (name, components) =>
            {
                var go = Engine.NewSceneObject(name, false);
                foreach (var c in components) go.AddComponent(c);
                roots.Add(go);
                return go;
            };

            var viewManager = root("ViewManager", new[] { typeof(ViewManager) }).GetComponent<ViewManager>();
            root("SoundManager", new[] { typeof(SoundManager) });
            root("GameTimeManager", new[] { typeof(GameTimeManager) });
            var effectManager = root("EffectManager", new[] { typeof(EffectManager) });
            root("IsoSortingManager", new[] { typeof(IsoSortingManager) });
            var characterCamera = root("CharacterCamera", new[] { typeof(Camera) });
            root("EventSystem", new[] { typeof(EventSystem) });
            root("TapjoyUnity", new[] { typeof(TapjoyManager) });
            var projectRoot = root("ProjectRoot", new[] { typeof(ProjectRoot), typeof(Melsatra.AdsService.IronSourceService), typeof(Melsatra.SocialPlatformService.FacebookService) }).GetComponent<ProjectRoot>();

            // A cheat-enabled build carries the dev tools: DevManager's toggle key shows their windows.
            if (Environment.GetEnvironmentVariable("GAME_ENABLE_CHEAT") == "1")
            {
                var dev = root("Dev", new[] { typeof(DevManager), typeof(DevConsole), typeof(ExtendCommand), typeof(DevDetectLeak), typeof(DevComponentLoader), typeof(HUDFPS) });
                // The component loader's entry: the player's preview, under the camera the game puts it under.
                dev.GetComponent<DevComponentLoader>().prefabLoader.Add(new DevComponentLoader.ScriptSetting
                {
                    prefab = viewManager.CharacterListView.RenderPlayerPrefab.transform, parent = characterCamera.transform, AllowCloned = 0
                });
                root("DevCamera", new[] { typeof(DevCamera) });
            }

            projectRoot.ApplicationSkin = ApplicationSkin.E0_Default;
            projectRoot.ApplicationDetailsSettings = Enum.GetValues(typeof(ApplicationSkin)).Cast<ApplicationSkin>()
                .Select(skin => new IXNETECApplicationDetails
                {
                    SkinName = skin.ToString(),
                    ApplicationVersion = ApplicationVersion,
                    // The inspector's cheat switch: set GAME_ENABLE_CHEAT=1 to build a cheat-enabled player.
                    EnableCheat = Environment.GetEnvironmentVariable("GAME_ENABLE_CHEAT") == "1",
                    AndroidPluginInfo = new PluginInfo
                    {
                        AdColonyInfo = new AdColonyInfo(),
                        AdjustInfo = new AdjustInfo(),
                        OneSignalInfo = new OneSignalInfo(),
                        IronSourceInfo = new IronSourceInfo { ZoneInfo = new IronSourceZoneInfo[0] }
                    },
                    // A Google Play board per world map, as the inspector lists them.
                    AndroidLeaderboardInfo = new Melsatra.LeaderboardInfo
                    {
                        Leaderboard = Enum.GetValues(typeof(Melsatra.LeaderboardInfo.Location)).Cast<Melsatra.LeaderboardInfo.Location>()
                            .Select(map => new Melsatra.LeaderboardInfo.Info { Location = map, LeaderboardId = "leaderboard_" + map }).ToArray()
                    }
                })
                .ToArray();

            Office.Build(viewManager.CharacterListView.transform, viewManager.DecorationListView.transform);
            Prefabs.Build(viewManager);
            Trading.Build(viewManager);

            // The UI canvas takes the taps: ViewManager.EnableGraphicRaycaster turns them off and on.
            viewManager.CanvasUI.gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();

            // The HUD's tap area: its EventTrigger hands a touch's pointer-down to TapButtonNew.TapDown.
            var tapTrigger = viewManager.HUDView.TapButton.gameObject.AddComponent<EventTrigger>();
            viewManager.HUDView.TapButton.gameObject.AddComponent<UnityEngine.UI.Image>();
            var pointerDown = new EventTrigger.Entry { eventID = EventTriggerType.PointerDown };
            pointerDown.callback.AddListener(viewManager.HUDView.TapButton.TapDown);
            tapTrigger.triggers.Add(pointerDown);

            // The new-player panel: the name field's value change calls OnPlayerNameChanged, Confirm shows only
            // with a name and a gender, and the banned-word list is the text asset shipped with the game.
            var initGame = viewManager.InitGamePanelView;
            initGame.PlayerNameText.onValueChanged.AddListener(name => initGame.OnPlayerNameChanged());
            initGame.ConfirmButton.gameObject.SetActive(false);
            initGame.ConfirmBlock.SetActive(true);
            initGame.m_TextAsset = new TextAsset(System.IO.File.ReadAllText(System.IO.Path.Combine(AppContext.BaseDirectory, "BannedWords.txt")));

            // The loading screen, with its message, shows until ViewManager.LoadOthers destroys it.
            viewManager.LoadingScreen.SetActive(true);
            viewManager.LoadingMessage.transform.SetParent(viewManager.LoadingScreen.transform, false);
            // Shown by the code only when due: the server wait's loading animation, the HUD's offer, visit, mail and vault buttons.
            viewManager.AnimatedLoadingScreen.gameObject.SetActive(false);
            var hud = viewManager.HUDView;
            foreach (var button in new[] { hud.MailButton, hud.PoliceButton, hud.TraderBuyButton, hud.TraderSellButton, hud.DecorationOfferButton, hud.RecommendTraderButton, hud.OfflineVaultButton })
            {
                button.gameObject.SetActive(false);
            }
            // The settings' language buttons sit in the language page, which the language button shows.
            var settings = viewManager.SettingPanelView;
            foreach (var button in new[] { settings.BtnEnglish, settings.BtnChineseTW, settings.BtnChineseCN, settings.BtnJapan, settings.BtnFrench, settings.BtnPtbr, settings.BtnKr })
            {
                button.transform.SetParent(settings.ContentLanguage.transform, false);
            }

            // The quest panel shows the quest's page or the waiting page; the rows it pools wait in a hidden cache.
            var quest = viewManager.QuestPanelView;
            foreach (var part in new[] { quest.TextQuestTitle.transform, quest.Grid.transform, quest.RewardGrid.transform, quest.ImageCountDown.transform, quest.TextCountDown.transform, quest.ImageDisableCollect.transform, quest.BtnCollect.transform })
            {
                part.SetParent(quest.Content.transform, false);
            }
            quest.TextNoQuestDetail.transform.SetParent(quest.NoWaitQuestContent.transform, false);
            quest.CacheElementObject.gameObject.SetActive(false);

            // What the code finds by tag: the effects' parents and camera, the HUD's currency icons
            // and world map button.
            foreach (var tag in new[] { "CoinEffectParent", "EffectParent", "CoinPopEffectParent", "GemPopEffectParent", "PopEffectParent", "BubbleEffectParent", "BuffEffectParent" })
            {
                Tagged(tag, effectManager.transform);
            }
            Tagged("UICamera", effectManager.transform).AddComponent<Camera>();
            viewManager.HUDView.ImageCoin.gameObject.tag = "CoinIcon";
            viewManager.HUDView.ImageGem.gameObject.tag = "GemIcon";
            viewManager.HUDView.ImageLearning.gameObject.tag = "LearningIcon";
            viewManager.HUDView.BtnWorldMap.tag = "WorldMapButton";
            // These GameObject fields are lists inside their panels, not prefabs: shown with the panel.
            foreach (var list in new[] { viewManager.DailyBonusPanelView.Grid, viewManager.WhatsNewPanelView.Grid, viewManager.FBInviteFriendPanelView.GridLayout, viewManager.EventStorePanelView.Grid })
            {
                list.SetActive(true);
            }

            // The what's-new list holds the card of the running purchase event.
            var eventCard = Engine.NewSceneObject("WhatsNewEventElement", true);
            eventCard.transform.SetParent(viewManager.WhatsNewPanelView.Grid.transform, false);
            eventCard.AddComponent<WhatsNewEventElementView>();

            // The settings hold the about page: the publisher's texts, and the hotline line (kefu).
            var about = Engine.NewSceneObject("About", true);
            about.transform.SetParent(viewManager.SettingPanelView.transform, false);
            about.AddComponent<AboutUI>();
            var hotline = Engine.NewSceneObject("Hotline", true);
            hotline.transform.SetParent(about.transform, false);
            hotline.AddComponent<UnityEngine.UI.Text>();
            hotline.AddComponent<kefu>();

            // The police overlay shows one of its screens, picked at random.
            foreach (var name in new[] { "PoliceScreen1", "PoliceScreen2" })
            {
                var screen = new GameObject(name);
                screen.transform.SetParent(viewManager.PoliceOverlayView.transform, false);
                viewManager.PoliceOverlayView.ScreenList.Add(screen);
            }

            // Rows are listed in a layout group inside the game's scroll view (a ToggleScrollRect, which
            // panels look up); the rows look for the view.
            foreach (var list in roots.SelectMany(r => r.GetComponentsInChildren<UnityEngine.UI.LayoutGroup>(true)))
            {
                list.gameObject.AddComponent<ToggleScrollRect>();
            }
            // The UI atlas's art of event 1's banners: the event list and store show only an event whose art is there.
            foreach (var banner in new[] { "event_banner_1", "event_button_banner_1" })
            {
                viewManager.UIAtlas.SpriteDictionary[banner] = new Sprite { name = banner };
            }
            // The store's tab contents are such lists.
            viewManager.StorePanelView.BuyGemContent.AddComponent<UnityEngine.UI.ScrollRect>();
            viewManager.StorePanelView.BuySpecialContent.AddComponent<UnityEngine.UI.ScrollRect>();

            // The buy panel's tabs show one scroll view each, with its list inside.
            var buyInvestment = viewManager.BuyPlayerInvestmentPanelView;
            buyInvestment.StockInvestmentElementGrid.transform.SetParent(buyInvestment.StockScroll.transform, false);
            buyInvestment.BondInvestmentElementGrid.transform.SetParent(buyInvestment.BondScroll.transform, false);
            buyInvestment.ArtifactInvestmentElementGrid.transform.SetParent(buyInvestment.ArtifactScroll.transform, false);

            foreach (var go in roots) go.SetActive(true);
        }
    }
}
