// The blank animation placeholders the character prefabs carry, standing for their art: each animator
// has one animation per name the code plays or looks up on it, with the parts the code reads or assigns.
using System.Linq;
using IXNETEC.Managers;
using IXNETEC.Views;
using UnityEngine;

namespace Player
{
    public static class Prefabs
    {
        private const float FPS = 4f;

        /// <summary>What a visitor plays on its way in and out and while it waits.</summary>
        private static readonly string[] Stand = { "StandIdle", "StandIdleBack", "StandWalk", "StandWalkBack" };

        /// <summary>A trader's walks and seated poses, "Back" for the even seats, as TraderView plays them.</summary>
        private static readonly string[] Trader = Stand.Concat(new[]
        {
            "StandWalkFail", "StandWalkBackFail", "StandStillAfraid", "Sit", "SitBack", "SitWork", "SitWorkBack",
            "SitSpeedUp", "SitSpeedUpBack", "SitYawn", "SitYawnBack", "SitSleep", "SitSleepBack", "SitFail",
            "SitFailBack", "SitAfraid", "SitAfraidBack"
        }).ToArray();

        /// <summary>Fills the character prefabs of the scene's CharacterListView and the panels' animated characters.</summary>
        public static void Build(ViewManager viewManager)
        {
            var list = viewManager.CharacterListView;

            // The player's outfit sprites are put in by PlayerView; the knee-fail pose keeps its own background.
            var player = list.PlayerViewPrefab.AddComponent<PlayerView>().PlayerAnimator;
            player.Animations = new[] { "SitWork", "KneeFail", "StandWalk", "StandWalkBack" }
                .Select(name => new AnimationInfo { Name = name, Infos = new[] { Info("body", "head", "body", "accessory", "bg") } })
                .ToArray();
            player.Animations[1].Infos[0].Details[3].Sprites = new[] { new Sprite { name = "player_kneefail_bg" } };

            // Frame names are looked up in the map atlas; "[ID]" becomes the character's id, or its body for body frames.
            list.TraderViewPrefab.AddComponent<TraderView>().CharacterAnimator.Animations = Animations("trader_[ID]", Trader);
            list.RecommendTraderViewPrefab.AddComponent<RecommendTraderView>().CharacterAnimator.Animations = Animations("trader_[ID]", Stand);
            list.InvestorViewPrefab.AddComponent<InvestorView>().CharacterAnimator.Animations = Animations("investor_0[ID]", Stand);
            list.PoliceViewPrefab.AddComponent<PoliceView>().CharacterAnimator.Animations = Animations("police_0[ID]", Stand);
            // The decoration trader is never given an id.
            list.DecorationTraderViewPrefab.AddComponent<DecorationTraderView>().CharacterAnimator.Animations = Animations("decoration_trader", Stand);

            // The previews under CharacterCamera that the panels show.
            list.RenderTraderPrefab.AddComponent<CharacterAnimator>().Animations = Animations("trader_[ID]", "StandIdle", "StandStill");
            list.RenderInvestorPrefab.AddComponent<CharacterAnimator>().Animations = Animations("investor_0[ID]", "StandIdle");
            list.RenderPolicePrefab.AddComponent<CharacterAnimator>().Animations = Animations("police_0[ID]", "StandIdle");
            list.RenderDecorationTraderPrefab.AddComponent<CharacterAnimator>().Animations = Animations("decoration_trader", "StandIdle");

            // Rows that show and hide their own first part: the real prefab holds the parts in one content child,
            // which BaseElementView shows while the row is in view.
            Content<TraderElementView>(viewManager.TraderMenuPanelView.TraderElementPrefab);
            // An empty desk's row shows only its button: the trader's parts sit in the trader's container.
            var row = viewManager.TraderMenuPanelView.TraderElementPrefab.GetComponent<TraderElementView>();
            foreach (var part in Children(row.TraderContainer.transform.parent).Where(x => x.gameObject != row.TraderContainer && x.gameObject != row.EmptyButton))
            {
                part.SetParent(row.TraderContainer.transform, false);
            }
            Content<SwitchTraderElementView>(viewManager.SwitchTraderMenuPanelView.SwitchTraderElementPrefab);

            // The panels' characters play "idle", with the sprites the panels put in.
            foreach (var animator in new[]
            {
                viewManager.PlayerCustomPanelView.Animator, viewManager.PlayerCustomDetailPanelView.Animator,
                viewManager.WorldInfoPanelView.InvestorAnimation, viewManager.ConfirmLendPanelView.LenderAnimator,
                viewManager.ConfirmDebtPanelView.DebtCollector, viewManager.LendResultPanelView.Animator
            })
            {
                animator.AnimationInfos = new[] { new AnimationInfo { Name = "idle", Infos = new[] { Info("body", "head", "body", "accessory"), Info("bg", "bg") } } };
            }
        }

        private static void Content<T>(GameObject prefab) where T : Component
        {
            prefab.AddComponent<T>();
            var parts = Children(prefab.transform);
            var content = new GameObject("Content");
            content.transform.SetParent(prefab.transform, false);
            content.transform.SetAsFirstSibling();
            foreach (var part in parts) part.SetParent(content.transform, false);
        }

        private static System.Collections.Generic.List<Transform> Children(Transform parent)
        {
            return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i)).ToList();
        }

        private static AnimationInfo.Info Info(string name, params string[] details)
        {
            return new AnimationInfo.Info
            {
                Name = name,
                FPS = FPS,
                Details = details.Select(d => new AnimationInfo.Info.Detail { Name = d }).ToArray()
            };
        }

        private static CharacterAnimator.AnimationInfo[] Animations(string character, params string[] names)
        {
            return names.Select(name => new CharacterAnimator.AnimationInfo
            {
                Name = name,
                HeadFrames = new[] { character + "_" + name + "_head_1", character + "_" + name + "_head_2" },
                BodyFrames = new[] { character + "_" + name + "_body_1", character + "_" + name + "_body_2" },
                BgFrames = new string[0],
                FPS = FPS
            }).ToArray();
        }
    }
}
