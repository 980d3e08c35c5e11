/*
 * Builds and rebuilds every character shown in the office scene: it collects named IsoSpot markers
 * from one tagged container, wraps them into CharacterPathObject routes, attaches those routes to
 * freshly instantiated character views and fills each view from UserService. Init must run once,
 * with spot collection first, because every route builder reads the spot properties and the two
 * spot dictionaries. OnWorldMapChanged later destroys and recreates the traders, decoration
 * trader, recommend trader and police against the same spots, keeps the player and only notifies
 * it. After each full build or rebuild the iso sorting manager refreshes its object list and
 * re-sorts. A second set of preview animators sits under the CharacterCamera object, and the
 * ShowRender methods switch which one of those five is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace IXNETEC.Views {
	public class CharacterListView:BaseView {
		#region variables
		/// <summary>
		/// Cached instance behind the IsoSortingManager property; null until the property is read
		/// the first time.
		/// </summary>
		private IXNETEC.Managers.IsoSortingManager _IsoSortingManager;
		/// <summary>
		/// Resolved lazily through Melsatra.SC.Resolve on first access and reused afterwards, so
		/// the lookup happens at most once per view unless the resolve returns null.
		/// </summary>
		public IXNETEC.Managers.IsoSortingManager IsoSortingManager {
			get {
				if(_IsoSortingManager == null) {
					_IsoSortingManager = Melsatra.SC.Resolve<IXNETEC.Managers.IsoSortingManager>();
				}
				return _IsoSortingManager;
			}
		}

		#endregion
		#region list
		/// <summary>
		/// One TraderView per entry of UserService.GetUserTraderSpotList, in that list's order;
		/// replaced wholesale by InitTraders and emptied by ClearAllTrader.
		/// </summary>
		public List<TraderView> TraderViewList = new List<TraderView>();
		/// <summary>
		/// Seat markers keyed by the number after the first underscore in the object name, e.g.
		/// "SeatSpot_3" gives key 3; CreateTraderView looks seats up by the trader's Spot value.
		/// </summary>
		public Dictionary<int, IXNETEC.Views.IsoSpot> SeatSpotDictionary = new Dictionary<int, IXNETEC.Views.IsoSpot>();
		/// <summary>
		/// Walk nodes for trader spots 1 to 8, keyed by that number; each list keeps the order in
		/// which GetComponentsInChildren returned the nodes, which is the scene hierarchy order,
		/// and that order is the walking order of the outbound routes.
		/// </summary>
		public Dictionary<int, List<IsoSpot>> PathNodeDictionary = new Dictionary<int, List<IsoSpot>>();
		#endregion

		#region references
		/// <summary>
		/// Prefabs assigned in the inspector; the six View prefabs are instantiated under this
		/// object, the five Render prefabs under the CharacterCamera object.
		/// </summary>
		public GameObject PlayerViewPrefab;
		public GameObject InvestorViewPrefab;
		public GameObject DecorationTraderViewPrefab;
		public GameObject PoliceViewPrefab;
		public GameObject RecommendTraderViewPrefab;
		public GameObject TraderViewPrefab;
		public GameObject RenderPlayerPrefab;
		public GameObject RenderTraderPrefab;
		public GameObject RenderInvestorPrefab;
		public GameObject RenderDecorationTraderPrefab;
		public GameObject RenderPolicePrefab;
		/// <summary>
		/// Preview animators set by the matching InitRender method; every ShowRender method
		/// dereferences all five, so all five InitRender calls must have run first.
		/// </summary>
		public IXNETEC.Views.PlayerAnimator RenderPlayerAnimator { get; set; }

		public CharacterAnimator RenderTraderAnimator { get; set; }

		public CharacterAnimator RenderInvestorAnimator { get; set; }
		public CharacterAnimator RenderDecorationTraderAnimator { get; set; }
		public CharacterAnimator RenderPoliceAnimator { get; set; }
		#endregion

		#region spot references
		/// <summary>
		/// Filled by ReferenceSpots from exact object-name matches; a spot whose object is absent
		/// stays null and the routes built from it then carry a null spot.
		/// </summary>
		public IXNETEC.Views.IsoSpot PlayerSpot { get; set; }
		public IXNETEC.Views.IsoSpot PlayerStandSpot { get; set; }
		public IXNETEC.Views.IsoSpot PlayerDisabledSpot { get; set; }
		public IXNETEC.Views.IsoSpot OutsideSpot { get; set; }
		public IXNETEC.Views.IsoSpot EntranceSpot { get; set; }
		public IXNETEC.Views.IsoSpot DecorationTraderSpot { get; set; }
		public IXNETEC.Views.IsoSpot PoliceOutsideSpot { get; set; }
		public IXNETEC.Views.IsoSpot PoliceEntranceSpot { get; set; }
		public IXNETEC.Views.IsoSpot PoliceSpot { get; set; }
		public IXNETEC.Views.IsoSpot PoliceLeaveSpot { get; set; }
		public IXNETEC.Views.IsoSpot BuySpot { get; set; }
		public IXNETEC.Views.IsoSpot SellSpot { get; set; }
		public IXNETEC.Views.IsoSpot PushedBuySpot { get; set; }
		public IXNETEC.Views.IsoSpot PushedSellSpot { get; set; }
		public IXNETEC.Views.IsoSpot MiddleTriggerSpot { get; set; }
		public IXNETEC.Views.IsoSpot MiddleSpot { get; set; }
		#endregion

		#region character references
		/// <summary>
		/// Current instances of the characters that OnWorldMapChanged recreates; the investor view
		/// is not kept here and is never reset by this class.
		/// </summary>
		private PlayerView PlayerView { get; set; }
		private DecorationTraderView _decorationTraderView;
		private PoliceView _policeView;
		private RecommendTraderView _recommendTraderView;
		#endregion

		#region function
		/// <summary>
		/// Order matters: spots are read before any route is built, the world characters are
		/// created before the preview animators, and sorting runs last so it sees every newly
		/// created view.
		/// </summary>
		public void Init() {
			ReferenceSpots();
			InitPlayer();
			InitTraders();
			InitDecorationTrader();
			InitRecommendTrader();
			InitInvestor();
			InitPolice();
			// The preview animators are created only here and survive map changes, unlike the
			// world characters.
			InitRenderPlayer();
			InitRenderTrader();
			InitRenderInvestor();
			InitRenderDecorationTrader();
			InitRenderPolice();
			// The object list is refreshed before TopoSort so the sort works on the views just
			// instantiated.
			IsoSortingManager.UpdateIsoObjectList();
			IsoSortingManager.TopoSort();
		}

		/// <summary>
		/// Rebuilds the map-dependent characters from current user data without re-reading spots;
		/// the spots and dictionaries from Init are reused as they are.
		/// </summary>
		public void OnWorldMapChanged() {
			ResetTraderView();
			ResetUserDecorationTrader();
			ResetUserRecommendTrader();
			ResetUserPolice();
			// The player view is kept across map changes and only told about the change; it stays
			// null if Init has not run yet.
			if(PlayerView != null) {
				PlayerView.OnChangeMap();
			}
			// Re-sorting is needed because the recreated characters are new objects.
			IsoSortingManager.UpdateIsoObjectList();
			IsoSortingManager.TopoSort();
		}

		/// <summary>
		/// Scans the container once and sorts each IsoSpot by its object name; names matching no
		/// rule are ignored. Must run only once per instance, since Dictionary.Add throws
		/// ArgumentException for floors 1 to 8 if they are already present.
		/// </summary>
		public void ReferenceSpots() {
			var container = GameObject.FindGameObjectWithTag("AnimationSpotContainer");
			// Every floor key 1 to 8 gets a list up front, so CreateTraderView can index any of
			// them even when the scene has no nodes for that floor.
			for(int floor = 1; floor <= 8; floor++) {
				PathNodeDictionary.Add(floor, new List<IsoSpot>());
			}
			// Throws if no object carries the tag, because FindGameObjectWithTag returns null and
			// container is dereferenced here.
			var list = container.GetComponentsInChildren<IsoSpot>();
			foreach(var isoSpot in list) {
				// Checks run top to bottom and the first match wins, so exact names are tested
				// before the Contains rules below can claim them; a name holding both "SeatSpot"
				// and a node pattern is treated as a seat.
				if(isoSpot.gameObject.name.Equals("PlayerSpot")) {
					PlayerSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("PlayerStandSpot")) {
					PlayerStandSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("PlayerDisabledSpot")) {
					PlayerDisabledSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Contains("SeatSpot")) {
					// Takes the text between the first and second underscore and parses it;
					// "SeatSpot_5_Back" yields 5. Parsing throws if that part is not a number, and
					// a repeated seat number throws on Add.
					SeatSpotDictionary.Add(int.Parse(isoSpot.name.Split('_').Skip(1).First()), isoSpot);
				} else if(isoSpot.gameObject.name.Contains("Spot_1_Node")) {
					PathNodeDictionary[1].Add(isoSpot);
				} else if(isoSpot.gameObject.name.Contains("Spot_2_Node")) {
					PathNodeDictionary[2].Add(isoSpot);
				} else if(isoSpot.gameObject.name.Contains("Spot_3_Node")) {
					PathNodeDictionary[3].Add(isoSpot);
				} else if(isoSpot.gameObject.name.Contains("Spot_4_Node")) {
					PathNodeDictionary[4].Add(isoSpot);
				} else if(isoSpot.gameObject.name.Contains("Spot_5_Node")) {
					PathNodeDictionary[5].Add(isoSpot);
				} else if(isoSpot.gameObject.name.Contains("Spot_6_Node")) {
					PathNodeDictionary[6].Add(isoSpot);
				} else if(isoSpot.gameObject.name.Contains("Spot_7_Node")) {
					PathNodeDictionary[7].Add(isoSpot);
				} else if(isoSpot.gameObject.name.Contains("Spot_8_Node")) {
					PathNodeDictionary[8].Add(isoSpot);
				} else if(isoSpot.gameObject.name.Equals("OutsideSpot")) {
					OutsideSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("EntranceSpot")) {
					EntranceSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("BuySpot")) {
					BuySpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("SellSpot")) {
					SellSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("PushedBuySpot")) {
					PushedBuySpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("PushedSellSpot")) {
					PushedSellSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("DecorationTraderSpot")) {
					DecorationTraderSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("PoliceOutsideSpot")) {
					PoliceOutsideSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("PoliceEntranceSpot")) {
					PoliceEntranceSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("PoliceSpot")) {
					PoliceSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("PoliceLeaveSpot")) {
					PoliceLeaveSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("MiddleSpot")) {
					MiddleSpot = isoSpot;
				} else if(isoSpot.gameObject.name.Equals("MiddleTriggerSpot")) {
					MiddleTriggerSpot = isoSpot;
				}
			}
		}

		/// <summary>
		/// Builds one view per user trader spot and replaces the list reference, so any previous
		/// views must be cleared first, as ResetTraderView does.
		/// </summary>
		public void InitTraders() {
			TraderViewList = UserService.GetUserTraderSpotList().Select(x => CreateTraderView(x)).ToList();
		}

		/// <summary>
		/// Instantiates a trader under this object and gives it its routes: four route types depend
		/// on the trader's Spot value, five are the same for all traders. Spot values 1 to 8 pick
		/// one of four near-identical branches; any other value skips the switch, and the seat
		/// lookup at the end then throws KeyNotFoundException.
		/// </summary>
		public TraderView CreateTraderView(IXNETEC.Business.UserTraderSpot userTraderSpot) {
			// Parented under this view with unit scale so the trader lives in the same space as
			// the spots.
			var go = GameObject.Instantiate(TraderViewPrefab);
			go.transform.SetParent(transform);
			go.transform.localScale = Vector3.one;
			var traderView = go.GetComponent<TraderView>();
			var buyRecommendPath = new List<CharacterPathObject>();
			var sellRecommendPath = new List<CharacterPathObject>();
			var buyReturn = new List<CharacterPathObject>();
			var sellReturn = new List<CharacterPathObject>();
			// Running facing for the route being built; each branch resets it before the outbound
			// walk and again before the return walk.
			var flip = Vector3.zero;
			// Each branch builds the outbound walk over that floor's nodes to BuySpot or SellSpot,
			// then the return walk from there back over the same nodes reversed, ending at the
			// floor's seat.
			switch(userTraderSpot.Spot) {
				case 1:
				case 5: {
					// Outbound facing starts at y 180 and every node whose name contains "Flip"
					// adds another 180, so after one Flip node it is y 360, which is the same
					// heading as y 0, and after two it is y 540, the same as y 180.
					flip = new Vector3(0f, 180f, 0f);
					foreach(var isoSpot in PathNodeDictionary[userTraderSpot.Spot]) {
						// The flip is added before the node is stored, so the turn applies from
						// the Flip node itself onward.
						if(isoSpot.gameObject.name.Contains("Flip")) {
							flip += new Vector3(0f, 180f, 0f);
						}
						// Buy and sell outbound routes share every node; a name containing "Back"
						// selects StandWalkBack, and the final argument is true only for nodes
						// whose name contains "Teleport".
						buyRecommendPath.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalkBack" : "StandWalk", flip, isoSpot.gameObject.name.Contains("Teleport")));
						sellRecommendPath.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalkBack" : "StandWalk", flip, isoSpot.gameObject.name.Contains("Teleport")));
					}
					// Both outbound routes end standing at the counter spot with StandIdleBack and
					// a fixed y 180 facing, independent of the accumulated flips.
					buyRecommendPath.Add(new CharacterPathObject(BuySpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
					sellRecommendPath.Add(new CharacterPathObject(SellSpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
					// Return facing restarts at zero for this branch; the return starts at the
					// counter spot with StandWalkBack and a true final argument.
					flip = Vector3.zero;
					buyReturn.Add(new CharacterPathObject(BuySpot, "StandWalkBack", flip, true));
					sellReturn.Add(new CharacterPathObject(SellSpot, "StandWalkBack", flip, true));
					// The return walks the same nodes in reverse order, and the Back test is
					// inverted, so a node walked with StandWalkBack outbound is walked with
					// StandWalk on the way back. Every return node passes false, even Teleport
					// nodes.
					foreach(var isoSpot in PathNodeDictionary[userTraderSpot.Spot].AsEnumerable().Reverse()) {
						if(isoSpot.gameObject.name.Contains("Flip")) {
							flip += new Vector3(0f, 180f, 0f);
						}
						buyReturn.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalk" : "StandWalkBack", flip, false));
						sellReturn.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalk" : "StandWalkBack", flip, false));
					}
					// The seat for this floor closes both return routes; a seat named with "Back"
					// gets SitWorkBack at y 0, otherwise SitWork at y 180.
					var seatSpot = SeatSpotDictionary[userTraderSpot.Spot];
					buyReturn.Add(new CharacterPathObject(seatSpot, seatSpot.gameObject.name.Contains("Back") ? "SitWorkBack" : "SitWork", new Vector3(0f, seatSpot.gameObject.name.Contains("Back") ? 0f : 180f, 0f), true));
					sellReturn.Add(new CharacterPathObject(seatSpot, seatSpot.gameObject.name.Contains("Back") ? "SitWorkBack" : "SitWork", new Vector3(0f, seatSpot.gameObject.name.Contains("Back") ? 0f : 180f, 0f), true));
					traderView.AssignCharacterPath(CharacterPathType.BuyRecommend, buyRecommendPath);
					traderView.AssignCharacterPath(CharacterPathType.SellRecommend, sellRecommendPath);
					traderView.AssignCharacterPath(CharacterPathType.BuyReturn, buyReturn);
					traderView.AssignCharacterPath(CharacterPathType.SellReturn, sellReturn);
				}
				break;
				// Same as the branch above except that the return starts at the counter spot with
				// StandWalk rather than StandWalkBack.
				case 2:
				case 6: {
					flip = new Vector3(0f, 180f, 0f);
					foreach(var isoSpot in PathNodeDictionary[userTraderSpot.Spot]) {
						if(isoSpot.gameObject.name.Contains("Flip")) {
							flip += new Vector3(0f, 180f, 0f);
						}
						buyRecommendPath.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalkBack" : "StandWalk", flip, isoSpot.gameObject.name.Contains("Teleport")));
						sellRecommendPath.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalkBack" : "StandWalk", flip, isoSpot.gameObject.name.Contains("Teleport")));
					}
					buyRecommendPath.Add(new CharacterPathObject(BuySpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
					sellRecommendPath.Add(new CharacterPathObject(SellSpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
					flip = Vector3.zero;
					buyReturn.Add(new CharacterPathObject(BuySpot, "StandWalk", flip, true));
					sellReturn.Add(new CharacterPathObject(SellSpot, "StandWalk", flip, true));
					foreach(var isoSpot in PathNodeDictionary[userTraderSpot.Spot].AsEnumerable().Reverse()) {
						if(isoSpot.gameObject.name.Contains("Flip")) {
							flip += new Vector3(0f, 180f, 0f);
						}
						buyReturn.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalk" : "StandWalkBack", flip, false));
						sellReturn.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalk" : "StandWalkBack", flip, false));
					}
					var seatSpot = SeatSpotDictionary[userTraderSpot.Spot];
					buyReturn.Add(new CharacterPathObject(seatSpot, seatSpot.gameObject.name.Contains("Back") ? "SitWorkBack" : "SitWork", new Vector3(0f, seatSpot.gameObject.name.Contains("Back") ? 0f : 180f, 0f), true));
					sellReturn.Add(new CharacterPathObject(seatSpot, seatSpot.gameObject.name.Contains("Back") ? "SitWorkBack" : "SitWork", new Vector3(0f, seatSpot.gameObject.name.Contains("Back") ? 0f : 180f, 0f), true));
					traderView.AssignCharacterPath(CharacterPathType.BuyRecommend, buyRecommendPath);
					traderView.AssignCharacterPath(CharacterPathType.SellRecommend, sellRecommendPath);
					traderView.AssignCharacterPath(CharacterPathType.BuyReturn, buyReturn);
					traderView.AssignCharacterPath(CharacterPathType.SellReturn, sellReturn);
				}
				break;
				// Identical to the branch for floors 2 and 6.
				case 3:
				case 7: {
					flip = new Vector3(0f, 180f, 0f);
					foreach(var isoSpot in PathNodeDictionary[userTraderSpot.Spot]) {
						if(isoSpot.gameObject.name.Contains("Flip")) {
							flip += new Vector3(0f, 180f, 0f);
						}
						buyRecommendPath.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalkBack" : "StandWalk", flip, isoSpot.gameObject.name.Contains("Teleport")));
						sellRecommendPath.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalkBack" : "StandWalk", flip, isoSpot.gameObject.name.Contains("Teleport")));
					}
					buyRecommendPath.Add(new CharacterPathObject(BuySpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
					sellRecommendPath.Add(new CharacterPathObject(SellSpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
					flip = Vector3.zero;
					buyReturn.Add(new CharacterPathObject(BuySpot, "StandWalk", flip, true));
					sellReturn.Add(new CharacterPathObject(SellSpot, "StandWalk", flip, true));
					foreach(var isoSpot in PathNodeDictionary[userTraderSpot.Spot].AsEnumerable().Reverse()) {
						if(isoSpot.gameObject.name.Contains("Flip")) {
							flip += new Vector3(0f, 180f, 0f);
						}
						buyReturn.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalk" : "StandWalkBack", flip, false));
						sellReturn.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalk" : "StandWalkBack", flip, false));
					}
					var seatSpot = SeatSpotDictionary[userTraderSpot.Spot];
					buyReturn.Add(new CharacterPathObject(seatSpot, seatSpot.gameObject.name.Contains("Back") ? "SitWorkBack" : "SitWork", new Vector3(0f, seatSpot.gameObject.name.Contains("Back") ? 0f : 180f, 0f), true));
					sellReturn.Add(new CharacterPathObject(seatSpot, seatSpot.gameObject.name.Contains("Back") ? "SitWorkBack" : "SitWork", new Vector3(0f, seatSpot.gameObject.name.Contains("Back") ? 0f : 180f, 0f), true));
					traderView.AssignCharacterPath(CharacterPathType.BuyRecommend, buyRecommendPath);
					traderView.AssignCharacterPath(CharacterPathType.SellRecommend, sellRecommendPath);
					traderView.AssignCharacterPath(CharacterPathType.BuyReturn, buyReturn);
					traderView.AssignCharacterPath(CharacterPathType.SellReturn, sellReturn);
				}
				break;
				// Differs from the branches for floors 2, 3, 6 and 7 only in the return facing,
				// which starts at y 180 instead of zero.
				case 4:
				case 8: {
					flip = new Vector3(0f, 180f, 0f);
					foreach(var isoSpot in PathNodeDictionary[userTraderSpot.Spot]) {
						if(isoSpot.gameObject.name.Contains("Flip")) {
							flip += new Vector3(0f, 180f, 0f);
						}
						buyRecommendPath.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalkBack" : "StandWalk", flip, isoSpot.gameObject.name.Contains("Teleport")));
						sellRecommendPath.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalkBack" : "StandWalk", flip, isoSpot.gameObject.name.Contains("Teleport")));
					}
					buyRecommendPath.Add(new CharacterPathObject(BuySpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
					sellRecommendPath.Add(new CharacterPathObject(SellSpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
					// Starting the return at y 180 shifts every return node by 180, so a node that
					// faces y 180 on floor 2 faces y 0 here; Flip nodes still add 180 on top.
					flip = new Vector3(0f, 180f, 0f);
					buyReturn.Add(new CharacterPathObject(BuySpot, "StandWalk", flip, true));
					sellReturn.Add(new CharacterPathObject(SellSpot, "StandWalk", flip, true));
					foreach(var isoSpot in PathNodeDictionary[userTraderSpot.Spot].AsEnumerable().Reverse()) {
						if(isoSpot.gameObject.name.Contains("Flip")) {
							flip += new Vector3(0f, 180f, 0f);
						}
						buyReturn.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalk" : "StandWalkBack", flip, false));
						sellReturn.Add(new CharacterPathObject(isoSpot, isoSpot.gameObject.name.Contains("Back") ? "StandWalk" : "StandWalkBack", flip, false));
					}
					var seatSpot = SeatSpotDictionary[userTraderSpot.Spot];
					buyReturn.Add(new CharacterPathObject(seatSpot, seatSpot.gameObject.name.Contains("Back") ? "SitWorkBack" : "SitWork", new Vector3(0f, seatSpot.gameObject.name.Contains("Back") ? 0f : 180f, 0f), true));
					sellReturn.Add(new CharacterPathObject(seatSpot, seatSpot.gameObject.name.Contains("Back") ? "SitWorkBack" : "SitWork", new Vector3(0f, seatSpot.gameObject.name.Contains("Back") ? 0f : 180f, 0f), true));
					traderView.AssignCharacterPath(CharacterPathType.BuyRecommend, buyRecommendPath);
					traderView.AssignCharacterPath(CharacterPathType.SellRecommend, sellRecommendPath);
					traderView.AssignCharacterPath(CharacterPathType.BuyReturn, buyReturn);
					traderView.AssignCharacterPath(CharacterPathType.SellReturn, sellReturn);
				}
				break;
			}
			// The pushed routes are the same for every floor: a short step from the counter spot
			// to its pushed spot and back, buy side facing y 180 throughout.
			traderView.AssignCharacterPath(CharacterPathType.PushedBuy, new List<CharacterPathObject>() {
				new CharacterPathObject(BuySpot, "StandWalk", new Vector3(0f, 180f, 0f), true),
				new CharacterPathObject(PushedBuySpot, "StandIdle", new Vector3(0f, 180f, 0f), false)
			});
			traderView.AssignCharacterPath(CharacterPathType.PushedBuyReturn, new List<CharacterPathObject>() {
				new CharacterPathObject(PushedBuySpot, "StandWalk", new Vector3(0f, 180f, 0f), true),
				new CharacterPathObject(BuySpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false)
			});
			// The sell side steps aside and back at facing zero and only turns to y 180 when it
			// ends idle at SellSpot again.
			traderView.AssignCharacterPath(CharacterPathType.PushedSell, new List<CharacterPathObject>() {
				new CharacterPathObject(SellSpot, "StandWalk", new Vector3(0f, 0f, 0f), true),
				new CharacterPathObject(PushedSellSpot, "StandIdle", new Vector3(0f, 0f, 0f), false)
			});
			traderView.AssignCharacterPath(CharacterPathType.PushedSellReturn, new List<CharacterPathObject>() {
				new CharacterPathObject(PushedSellSpot, "StandWalkBack", new Vector3(0f, 0f, 0f), true),
				new CharacterPathObject(SellSpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false)
			});
			// Exit route shared by every trader: through MiddleSpot and MiddleTriggerSpot with
			// StandWalkFail, ending idle at OutsideSpot facing y 180.
			traderView.AssignCharacterPath(CharacterPathType.LeaveTransition, new List<CharacterPathObject>() {
				new CharacterPathObject(MiddleSpot, "StandWalkFail", Vector3.zero, true),
				new CharacterPathObject(MiddleTriggerSpot, "StandWalkFail", Vector3.zero, false),
				new CharacterPathObject(OutsideSpot, "StandIdle",  new Vector3(0f, 180f, 0f), false)
			});
			// Init runs after all nine route types are assigned and receives the floor's seat; the
			// same indexer throws here for a spot with no seat.
			traderView.Init(userTraderSpot, SeatSpotDictionary[userTraderSpot.Spot]);
			return traderView;
		}

		/// <summary>
		/// Tears down a view that may be null, which lets the reset methods run before anything was
		/// created.
		/// </summary>
		private void ResetCharacterView(CharacterView cv) {
			if(cv != null) {
				// Detaching first takes the view out of this object's hierarchy right away, since
				// Destroy only takes effect at the end of the frame.
				cv.transform.SetParent(null, false);
				cv.CharacterAnimator.StopAllCoroutines();
				cv.StopAllCoroutines();
				cv.ClearDisposables();
				// Coroutines on the animator and the view are stopped and disposables cleared
				// before the object is destroyed.
				GameObject.Destroy(cv.gameObject);
			}
		}

		/// <summary>
		/// Buff effects are removed before each trader is destroyed, then the list is emptied so
		/// InitTraders starts from nothing.
		/// </summary>
		public void ClearAllTrader() {
			if(TraderViewList != null) {
				for(int i = 0; i < TraderViewList.Count; i++) {
					TraderViewList[i].RemoveBuffEffect();
					ResetCharacterView(TraderViewList[i]);
				}
				TraderViewList.Clear();
			}
		}

		/// <summary>
		/// Clears and recreates every trader view from the current user trader spots.
		/// </summary>
		public void ResetTraderView() {
			ClearAllTrader();
			InitTraders();
		}

		/// <summary>
		/// The three single-character resets follow one pattern: destroy the current view if any,
		/// drop the reference, build a fresh one from current user data.
		/// </summary>
		public void ResetUserDecorationTrader() {
			ResetCharacterView(_decorationTraderView);
			_decorationTraderView = null;
			InitDecorationTrader();
		}

		public void ResetUserRecommendTrader() {
			ResetCharacterView(_recommendTraderView);
			_recommendTraderView = null;
			InitRecommendTrader();
		}

		public void ResetUserPolice() {
			ResetCharacterView(_policeView);
			_policeView = null;
			InitPolice();
		}

		/// <summary>
		/// Creates the player view with two routes: away from the desk to the disabled spot, and
		/// back to sit at PlayerSpot.
		/// </summary>
		public void InitPlayer() {
			var go = GameObject.Instantiate(PlayerViewPrefab);
			go.transform.SetParent(transform);
			go.transform.localScale = Vector3.one;
			var playerView = go.GetComponent<PlayerView>();
			var disableTransition = new List<CharacterPathObject>();
			var disableReturn = new List<CharacterPathObject>();
			// The disable route goes from PlayerStandSpot to PlayerDisabledSpot, where the last
			// step plays KneeFail at facing zero.
			disableTransition.Add(new CharacterPathObject(PlayerStandSpot, "StandWalkBack", new Vector3(0f, 0f, 0f), true));
			disableTransition.Add(new CharacterPathObject(PlayerDisabledSpot, "KneeFail", new Vector3(0f, 0f, 0f), false));
			disableReturn.Add(new CharacterPathObject(PlayerDisabledSpot, "StandWalk", new Vector3(0f, 180f, 0f), true));
			disableReturn.Add(new CharacterPathObject(PlayerStandSpot, "StandWalk", new Vector3(0f, 180f, 0f), false));
			// The return goes back through PlayerStandSpot facing y 180 and ends sitting at
			// PlayerSpot with SitWork at facing zero and a true final argument.
			disableReturn.Add(new CharacterPathObject(PlayerSpot, "SitWork", new Vector3(0f, 0f, 0f), true));
			playerView.AssignCharacterPath(CharacterPathType.DisableTransition, disableTransition);
			playerView.AssignCharacterPath(CharacterPathType.DisableReturn, disableReturn);
			playerView.Init(UserService.UserPlayer);
			PlayerView = playerView;
		}

		/// <summary>
		/// Creates the decoration trader with an arrival from OutsideSpot through EntranceSpot to
		/// DecorationTraderSpot and the mirrored departure.
		/// </summary>
		public void InitDecorationTrader() {
			var go = GameObject.Instantiate(DecorationTraderViewPrefab);
			go.transform.SetParent(transform);
			go.transform.localScale = Vector3.one;
			DecorationTraderView decorationTraderView = go.GetComponent<DecorationTraderView>();
			var comeTransition = new List<CharacterPathObject>();
			var leaveTransition = new List<CharacterPathObject>();
			// Arrival faces y 180 on the walk in and zero once idle at DecorationTraderSpot;
			// departure faces zero until idle at OutsideSpot, where it turns to y 180.
			comeTransition.Add(new CharacterPathObject(OutsideSpot, "StandWalkBack", new Vector3(0f, 180f, 0f), true));
			comeTransition.Add(new CharacterPathObject(EntranceSpot, "StandWalk", new Vector3(0f, 180f, 0f), false));
			comeTransition.Add(new CharacterPathObject(DecorationTraderSpot, "StandIdle", Vector3.zero, false));
			leaveTransition.Add(new CharacterPathObject(DecorationTraderSpot, "StandWalkBack", Vector3.zero, true));
			leaveTransition.Add(new CharacterPathObject(EntranceSpot, "StandWalk", Vector3.zero, false));
			leaveTransition.Add(new CharacterPathObject(OutsideSpot, "StandIdle", new Vector3(0f, 180f, 0f), false));
			decorationTraderView.AssignCharacterPath(CharacterPathType.ComeTransition, comeTransition);
			decorationTraderView.AssignCharacterPath(CharacterPathType.LeaveTransition, leaveTransition);
			decorationTraderView.Init(UserService.GetUserDecorationTrader());
			_decorationTraderView = decorationTraderView;
		}

		/// <summary>
		/// Creates the police view with five routes that share the outside, entrance and middle
		/// spots with the other visitors.
		/// </summary>
		public void InitPolice() {
			var go = GameObject.Instantiate(PoliceViewPrefab);
			go.transform.SetParent(transform);
			go.transform.localScale = Vector3.one;
			var policeView = go.GetComponent<PoliceView>();
			var standbyComeTransition = new List<CharacterPathObject>();
			var standbyLeaveTransition = new List<CharacterPathObject>();
			var comeTransition = new List<CharacterPathObject>();
			var leaveTransition = new List<CharacterPathObject>();
			var leaveWithTraderTransition = new List<CharacterPathObject>();
			// Standby routes only move between PoliceOutsideSpot and PoliceSpot.
			standbyComeTransition.Add(new CharacterPathObject(PoliceOutsideSpot, "StandWalkBack", new Vector3(0f, 180f, 0f), true));
			standbyComeTransition.Add(new CharacterPathObject(PoliceSpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
			standbyLeaveTransition.Add(new CharacterPathObject(PoliceSpot, "StandWalk", Vector3.zero, true));
			standbyLeaveTransition.Add(new CharacterPathObject(PoliceOutsideSpot, "StandIdle", new Vector3(0f, 180f, 0f), false));
			// The arrival continues from PoliceSpot through PoliceEntranceSpot and
			// MiddleTriggerSpot to MiddleSpot; the plain departure leaves from MiddleSpot to
			// OutsideSpot.
			comeTransition.Add(new CharacterPathObject(PoliceSpot, "StandWalkBack", Vector3.zero, true));
			comeTransition.Add(new CharacterPathObject(PoliceEntranceSpot, "StandWalkBack", new Vector3(0f, 180f, 0f), false));
			comeTransition.Add(new CharacterPathObject(MiddleTriggerSpot, "StandWalkBack", new Vector3(0f, 180f, 0f), false));
			comeTransition.Add(new CharacterPathObject(MiddleSpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
			leaveTransition.Add(new CharacterPathObject(MiddleSpot, "StandWalk", Vector3.zero, true));
			leaveTransition.Add(new CharacterPathObject(MiddleTriggerSpot, "StandWalk", Vector3.zero, false));
			leaveTransition.Add(new CharacterPathObject(OutsideSpot, "StandIdle", new Vector3(0f, 180f, 0f), false));
			// Leaving with a trader starts at PoliceLeaveSpot instead of MiddleSpot and then joins
			// the same MiddleTriggerSpot to OutsideSpot exit.
			leaveWithTraderTransition.Add(new CharacterPathObject(PoliceLeaveSpot, "StandWalk", Vector3.zero, true));
			leaveWithTraderTransition.Add(new CharacterPathObject(MiddleTriggerSpot, "StandWalk", Vector3.zero, false));
			leaveWithTraderTransition.Add(new CharacterPathObject(OutsideSpot, "StandIdle", new Vector3(0f, 180f, 0f), false));
			policeView.AssignCharacterPath(CharacterPathType.StandbyComeTransition, standbyComeTransition);
			policeView.AssignCharacterPath(CharacterPathType.StandbyLeaveTransition, standbyLeaveTransition);
			policeView.AssignCharacterPath(CharacterPathType.ComeTransition, comeTransition);
			policeView.AssignCharacterPath(CharacterPathType.LeaveTransition, leaveTransition);
			policeView.AssignCharacterPath(CharacterPathType.LeaveWithTraderTransition, leaveWithTraderTransition);
			// MiddleTriggerSpot is also handed to Init, besides its use as a route node.
			policeView.Init(UserService.GetUserPolice(), MiddleTriggerSpot);
			_policeView = policeView;
		}

		/// <summary>
		/// Builds the same arrival and departure routes as InitDecorationTrader, using
		/// DecorationTraderSpot as its standing place, but fills the view from the user's recommend
		/// trader.
		/// </summary>
		public void InitRecommendTrader() {
			var go = GameObject.Instantiate(RecommendTraderViewPrefab);
			go.transform.SetParent(transform);
			go.transform.localScale = Vector3.one;
			var recommendTraderView = go.GetComponent<RecommendTraderView>();
			var comeTransition = new List<CharacterPathObject>();
			var leaveTransition = new List<CharacterPathObject>();
			comeTransition.Add(new CharacterPathObject(OutsideSpot, "StandWalkBack", new Vector3(0f, 180f, 0f), true));
			comeTransition.Add(new CharacterPathObject(EntranceSpot, "StandWalk", new Vector3(0f, 180f, 0f), false));
			comeTransition.Add(new CharacterPathObject(DecorationTraderSpot, "StandIdle", Vector3.zero, false));
			leaveTransition.Add(new CharacterPathObject(DecorationTraderSpot, "StandWalkBack", Vector3.zero, true));
			leaveTransition.Add(new CharacterPathObject(EntranceSpot, "StandWalk", Vector3.zero, false));
			leaveTransition.Add(new CharacterPathObject(OutsideSpot, "StandIdle", new Vector3(0f, 180f, 0f), false));
			recommendTraderView.AssignCharacterPath(CharacterPathType.ComeTransition, comeTransition);
			recommendTraderView.AssignCharacterPath(CharacterPathType.LeaveTransition, leaveTransition);
			recommendTraderView.Init(UserService.GetUserRecommendTrader());
			_recommendTraderView = recommendTraderView;
		}

		/// <summary>
		/// Creates the investor with an arrival from OutsideSpot through MiddleTriggerSpot to
		/// MiddleSpot and the reverse departure, facing y 180 on the way in and zero on the way out
		/// until idle outside.
		/// </summary>
		public void InitInvestor() {
			var go = GameObject.Instantiate(InvestorViewPrefab);
			go.transform.SetParent(transform);
			go.transform.localScale = Vector3.one;
			var investorView = go.GetComponent<InvestorView>();
			var comeTransition = new List<CharacterPathObject>();
			var leaveTransition = new List<CharacterPathObject>();
			comeTransition.Add(new CharacterPathObject(OutsideSpot, "StandWalkBack", new Vector3(0f, 180f, 0f), true));
			comeTransition.Add(new CharacterPathObject(MiddleTriggerSpot, "StandWalkBack", new Vector3(0f, 180f, 0f), false));
			comeTransition.Add(new CharacterPathObject(MiddleSpot, "StandIdleBack", new Vector3(0f, 180f, 0f), false));
			leaveTransition.Add(new CharacterPathObject(MiddleSpot, "StandWalk", Vector3.zero, true));
			leaveTransition.Add(new CharacterPathObject(MiddleTriggerSpot, "StandWalk", Vector3.zero, false));
			leaveTransition.Add(new CharacterPathObject(OutsideSpot, "StandIdle", new Vector3(0f, 180f, 0f), false));
			investorView.AssignCharacterPath(CharacterPathType.ComeTransition, comeTransition);
			investorView.AssignCharacterPath(CharacterPathType.LeaveTransition, leaveTransition);
			// The view is not stored in a field, so OnWorldMapChanged never destroys or rebuilds
			// it; it stays a child of this object with the user's current investor.
			investorView.Init(UserService.CurrentUserInvestor, MiddleTriggerSpot);
		}

		/// <summary>
		/// Each InitRender method places one preview prefab at the local origin of the
		/// CharacterCamera object and keeps the animator found in its children, inactive until a
		/// ShowRender call.
		/// </summary>
		public void InitRenderPlayer() {
			// GameObject.Find only returns an active object with this exact name; if none exists
			// the next lines throw on a null reference.
			var renderView = GameObject.Find("CharacterCamera");
			var go = GameObject.Instantiate(RenderPlayerPrefab);
			go.transform.SetParent(renderView.transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			RenderPlayerAnimator = go.GetComponentInChildren<PlayerAnimator>();
			// Starts hidden so only one preview is ever active, chosen by the ShowRender methods.
			RenderPlayerAnimator.gameObject.SetActive(false);
		}

		/// <summary>
		/// Each ShowRender method activates exactly one of the five preview animators and
		/// deactivates the other four, then sets its facing and forces an animation.
		/// </summary>
		public void ShowRenderPlayer(int playerId, string animation, Vector3 facing) {
			RenderPlayerAnimator.gameObject.SetActive(true);
			RenderDecorationTraderAnimator.gameObject.SetActive(false);
			RenderTraderAnimator.gameObject.SetActive(false);
			RenderInvestorAnimator.gameObject.SetActive(false);
			RenderPoliceAnimator.gameObject.SetActive(false);
			RenderPlayerAnimator.transform.localEulerAngles = facing;
			RenderPlayerAnimator.ForcePlay(animation);
		}

		public void InitRenderTrader() {
			var renderView = GameObject.Find("CharacterCamera");
			var go = GameObject.Instantiate(RenderTraderPrefab);
			go.transform.SetParent(renderView.transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			RenderTraderAnimator = go.GetComponentInChildren<CharacterAnimator>();
			RenderTraderAnimator.gameObject.SetActive(false);
		}

		/// <summary>
		/// The facing is applied to the animator and, when present, to its background sprite so
		/// both turn together.
		/// </summary>
		public void ShowRenderTrader(int traderId, string body, string animation, Vector3 facing) {
			RenderPlayerAnimator.gameObject.SetActive(false);
			RenderDecorationTraderAnimator.gameObject.SetActive(false);
			RenderTraderAnimator.gameObject.SetActive(true);
			RenderInvestorAnimator.gameObject.SetActive(false);
			RenderPoliceAnimator.gameObject.SetActive(false);
			RenderTraderAnimator.transform.localEulerAngles = facing;
			if(RenderTraderAnimator.BgSprite != null) {
				RenderTraderAnimator.BgSprite.transform.localEulerAngles = facing;
			}
			// The animation dictionary is updated for this trader and body before ForcePlay, so
			// the forced clip is looked up in the new set.
			RenderTraderAnimator.UpdateAnimationDictionary(traderId, body);
			RenderTraderAnimator.ForcePlay(animation);
		}

		public void InitRenderInvestor() {
			var renderView = GameObject.Find("CharacterCamera");
			var go = GameObject.Instantiate(RenderInvestorPrefab);
			go.transform.SetParent(renderView.transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			RenderInvestorAnimator = go.GetComponentInChildren<CharacterAnimator>();
			RenderInvestorAnimator.gameObject.SetActive(false);
		}

		/// <summary>
		/// investorId defaults to 1, so callers that omit it preview that investor.
		/// </summary>
		public void ShowRenderInvestor(string animation, Vector3 facing, int investorId = 1) {
			RenderPlayerAnimator.gameObject.SetActive(false);
			RenderDecorationTraderAnimator.gameObject.SetActive(false);
			RenderTraderAnimator.gameObject.SetActive(false);
			RenderInvestorAnimator.gameObject.SetActive(true);
			RenderPoliceAnimator.gameObject.SetActive(false);
			RenderInvestorAnimator.UpdateAnimationDictionary(investorId, string.Empty);
			RenderInvestorAnimator.transform.localEulerAngles = facing;
			RenderInvestorAnimator.ForcePlay(animation);
		}

		public void InitRenderDecorationTrader() {
			var renderView = GameObject.Find("CharacterCamera");
			var go = GameObject.Instantiate(RenderDecorationTraderPrefab);
			go.transform.SetParent(renderView.transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			RenderDecorationTraderAnimator = go.GetComponentInChildren<CharacterAnimator>();
			RenderDecorationTraderAnimator.gameObject.SetActive(false);
		}

		/// <summary>
		/// Decoration trader and police previews take no arguments and always show StandIdle facing
		/// y 180.
		/// </summary>
		public void ShowRenderDecorationTrader() {
			RenderPlayerAnimator.gameObject.SetActive(false);
			RenderDecorationTraderAnimator.gameObject.SetActive(true);
			RenderTraderAnimator.gameObject.SetActive(false);
			RenderInvestorAnimator.gameObject.SetActive(false);
			RenderPoliceAnimator.gameObject.SetActive(false);
			RenderDecorationTraderAnimator.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			RenderDecorationTraderAnimator.ForcePlay("StandIdle");
		}

		public void InitRenderPolice() {
			var renderView = GameObject.Find("CharacterCamera");
			var go = GameObject.Instantiate(RenderPolicePrefab);
			go.transform.SetParent(renderView.transform);
			go.transform.localPosition = Vector3.zero;
			go.transform.localScale = Vector3.one;
			RenderPoliceAnimator = go.GetComponentInChildren<CharacterAnimator>();
			RenderPoliceAnimator.gameObject.SetActive(false);
		}

		/// <summary>
		/// Needs RenderPoliceAnimator and the other four animators to exist, as with every
		/// ShowRender method.
		/// </summary>
		public void ShowRenderPolice() {
			RenderPlayerAnimator.gameObject.SetActive(false);
			RenderDecorationTraderAnimator.gameObject.SetActive(false);
			RenderTraderAnimator.gameObject.SetActive(false);
			RenderInvestorAnimator.gameObject.SetActive(false);
			RenderPoliceAnimator.gameObject.SetActive(true);
			RenderPoliceAnimator.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
			RenderPoliceAnimator.ForcePlay("StandIdle");
		}
		#endregion
	}
}
