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

        /// <summary>Sets the scene's wiring rules and builds the scene.</summary>
        public static void Load()
        {
            Engine.SceneLoader = Build;
            Engine.IsSceneSingleton = IsSceneSingleton;
            Engine.StartsInactive = StartsInactive;
            Build();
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

        /// <summary>Panels start hidden: each is shown by its Show. So do the overlays the code shows with SetActive.</summary>
        private static bool StartsInactive(Type t)
        {
            return typeof(BasePanelView).IsAssignableFrom(t) || t.Name.EndsWith("OverlayView", StringComparison.Ordinal);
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
            root("CharacterCamera", new[] { typeof(Camera) });
            root("EventSystem", new[] { typeof(EventSystem) });
            root("TapjoyUnity", new[] { typeof(TapjoyManager) });
            var projectRoot = root("ProjectRoot", new[] { typeof(ProjectRoot), typeof(Melsatra.AdsService.IronSourceService) }).GetComponent<ProjectRoot>();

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
                    }
                })
                .ToArray();

            Office.Build(viewManager.CharacterListView.transform, viewManager.DecorationListView.transform);
            Prefabs.Build(viewManager);

            // The loading screen shows until ViewManager.LoadOthers destroys it.
            viewManager.LoadingScreen.SetActive(true);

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

            // The UI canvas takes the taps through its raycaster, which the code turns off while an overlay plays.
            viewManager.CanvasUI.gameObject.AddComponent<UnityEngine.UI.GraphicRaycaster>();

            // The collection's rank grids are stacked in one vertical content, which a new trader's card scrolls.
            var collection = viewManager.TraderCollectionPanelView;
            var contents = new GameObject("Contents").AddComponent<UnityEngine.UI.VerticalLayoutGroup>();
            contents.transform.SetParent(collection.transform, false);
            foreach (var grid in new[] { collection.Rank5TraderElementGrid, collection.Rank4TraderElementGrid, collection.Rank3TraderElementGrid, collection.Rank2TraderElementGrid, collection.Rank1TraderElementGrid })
            {
                grid.transform.SetParent(contents.transform, false);
            }

            // Rows are listed in a layout group inside a scroll view; the rows look for the view.
            foreach (var list in roots.SelectMany(r => r.GetComponentsInChildren<UnityEngine.UI.LayoutGroup>(true)))
            {
                list.gameObject.AddComponent<UnityEngine.UI.ScrollRect>();
            }

            foreach (var go in roots) go.SetActive(true);
        }
    }
}
