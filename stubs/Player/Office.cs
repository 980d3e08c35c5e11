// The office layout of the game's scene, built for the stand-in: the spots the characters walk between,
// the decoration slots and the fail background, which the code finds by tag and by name.
using IXNETEC.Business;
using IXNETEC.Views;
using UnityEngine;

namespace Player
{
    public static class Office
    {
        /// <summary>Trader seats: general_config.max_trader_spot in app.gamedata.</summary>
        private const int Seats = 6;

        /// <summary>Builds the office under the scene's CharacterListView and DecorationListView, before they are activated.</summary>
        public static void Build(Transform characterListView, Transform decorationListView)
        {
            var spots = Tagged(characterListView, "AnimationSpotContainer");
            // The boss's desk at the front left; the player kneels beside it when disabled.
            Spot(spots, "PlayerSpot", 1, 4);
            Spot(spots, "PlayerStandSpot", 2, 4);
            Spot(spots, "PlayerDisabledSpot", 2, 2);
            // Traders report in front of it and step aside when the investor or police come to the middle.
            Spot(spots, "BuySpot", 4, 5);
            Spot(spots, "SellSpot", 4, 3);
            Spot(spots, "PushedBuySpot", 3, 6);
            Spot(spots, "PushedSellSpot", 3, 2);
            Spot(spots, "MiddleSpot", 6, 4);
            Spot(spots, "MiddleTriggerSpot", 8, 4);
            Spot(spots, "PoliceLeaveSpot", 7, 2);
            // The door on the right.
            Spot(spots, "EntranceSpot", 10, 4);
            Spot(spots, "OutsideSpot", 12, 4);
            Spot(spots, "DecorationTraderSpot", 10, 6);
            Spot(spots, "PoliceEntranceSpot", 10, 2);
            Spot(spots, "PoliceSpot", 11, 1);
            Spot(spots, "PoliceOutsideSpot", 12, 1);
            // Desks in pairs at the back: odd seats face right, even seats ("Back") face left, as TraderView
            // faces them. Each seat's path steps into the aisle beside it, then to the front of the desks.
            for (int seat = 1; seat <= Seats; seat++)
            {
                float x = 1 + 3 * ((seat - 1) / 2);
                bool odd = seat % 2 == 1;
                Spot(spots, "SeatSpot_" + seat + (odd ? "" : "_Back"), x, odd ? 10 : 12);
                Spot(spots, "Spot_" + seat + "_Node_1", x + 1, odd ? 10 : 12);
                Spot(spots, "Spot_" + seat + "_Node_2", x + 1, odd ? 8 : 9);
            }

            // One slot per decoration type; desks, computers, chairs and the boss's desk carry their sprites.
            var decorations = Tagged(decorationListView, "DecorationContainer");
            foreach (var type in DecorationType.DecorationTypeArr) Child(decorations, type);
            for (int seat = 1; seat <= Seats; seat++)
            {
                Piece(decorations.Find(DecorationType.Desk), "Desk_" + seat);
                Piece(decorations.Find(DecorationType.Computer), "Computer_" + seat);
                Piece(decorations.Find(DecorationType.Chair), "Chair_" + seat);
                Piece(decorations.Find(DecorationType.Chair), "ChairArm_" + seat);
            }
            Piece(decorations.Find(DecorationType.BossSpot), "BossDesk_1");
            Piece(decorations.Find(DecorationType.BossSpot), "BossChair_1");

            // Dark over the office while the player is disabled; clear until then.
            Tagged(decorationListView, "FailBackground").gameObject.AddComponent<SpriteRenderer>().color = new Color(0f, 0f, 0f, 0f);
        }

        private static Transform Child(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        private static Transform Tagged(Transform parent, string tag)
        {
            var child = Child(parent, tag);
            child.gameObject.tag = tag;
            return child;
        }

        private static void Spot(Transform container, string name, float x, float z)
        {
            Child(container, name).gameObject.AddComponent<IsoSpot>().Position = new Vector3(x, 0f, z);
        }

        private static void Piece(Transform parent, string name)
        {
            Child(parent, name).gameObject.AddComponent<SpriteRenderer>();
        }
    }
}
