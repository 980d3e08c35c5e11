// The lists of the index trading and lending screens in the game's scene: where the code fills rows in
// at run time, a scene object stands (not a prefab), as the screens' GameObject fields
// point at them; the lending panel's popularity hearts; the index result's recover button, inside the
// container shown on a loss; and the world map's city flags, on the way there.
using System;
using System.Linq;
using IXNETEC.Managers;
using IXNETEC.Views;
using UnityEngine;
using UnityEngine.UI;

namespace Player
{
    public static class Trading
    {
        /// <summary>The popularity hearts: lender_refresh's highest popularity in app.gamedata.</summary>
        private const int Hearts = 2;

        /// <summary>Builds the lists under the scene's panels, before the scroll views are added and the roots activated.</summary>
        public static void Build(ViewManager viewManager)
        {
            // The world map has a flag on each city (its FlagList), between which the investors fly.
            var worldMap = viewManager.WorldMapView;
            worldMap.FlagList = Enum.GetValues(typeof(WorldMapView.FlagIndex)).Cast<WorldMapView.FlagIndex>().Select(city =>
            {
                var flag = new GameObject("Flag" + city);
                flag.transform.SetParent(worldMap.ImageMap.transform, false);
                return new WorldMapView.FlagObject { Name = city, Flag = flag.AddComponent<Image>() };
            }).ToArray();

            // The index panel lists every company on its chart tab and the index skills on its
            // licence tab.
            var indexPanel = viewManager.IndexChartPanelView;
            indexPanel.ScrollRect.transform.SetParent(indexPanel.IndexTradePanel.transform, false);
            UnityEngine.Object.DestroyImmediate(indexPanel.IndexChartGrid);
            indexPanel.IndexChartGrid = List("IndexChartGrid", indexPanel.ScrollRect.transform);
            UnityEngine.Object.DestroyImmediate(indexPanel.IndexPlayerSkillGrid);
            indexPanel.IndexPlayerSkillGrid = List("IndexPlayerSkillGrid", indexPanel.LicensePanel.transform);

            // The index result's recover button, with its gem price, shows only with its container, on a loss.
            var forcast = viewManager.IndexForcastPanelView;
            forcast.RecoverButton.transform.SetParent(forcast.RecoverContainer.transform, false);
            forcast.RecoverGemText.transform.SetParent(forcast.RecoverContainer.transform, false);

            // The lending panel lists a row per lender class on its chart tab and the bank skills on
            // its power-up tab; the tabs show and hide the lists themselves.
            var loanPanel = viewManager.LoanPanelView;
            UnityEngine.Object.DestroyImmediate(loanPanel.LendRecordContent);
            loanPanel.LendRecordContent = List("LendRecordContent", loanPanel.transform);
            UnityEngine.Object.DestroyImmediate(loanPanel.PowerUpContent);
            loanPanel.PowerUpContent = List("PowerUpContent", loanPanel.transform);
            loanPanel.ImageHeartArr = new Image[Hearts];
            for (int i = 0; i < Hearts; i++)
            {
                var heart = new GameObject("ImageHeart");
                heart.transform.SetParent(loanPanel.transform, false);
                loanPanel.ImageHeartArr[i] = heart.AddComponent<Image>();
            }
        }

        private static GameObject List(string name, Transform parent)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            go.AddComponent<VerticalLayoutGroup>();
            return go;
        }
    }
}
