/*
 * Keeps the scene's decoration placeholders in step with the user's chosen decorations. Init scans
 * the object tagged "DecorationContainer" to fill the spot lists and container fields. It then
 * paints every decoration type, subscribes to property changes and refreshes the iso sorting list.
 * Sprite-based types (desk, computer, chair, boss spot) swap sprites on existing renderers per
 * spot. Prefab-based types empty their container and instantiate a prefab from Resources under
 * "Decorations/". Changes to a decoration id, a trader spot's Show flag or the world map re-run
 * assignment and re-sort, and fortune spot triggers play effects at the fortune spot instance's
 * position.
 */
using System.Collections.Generic;
using System.Linq;
using Melsatra;
using IXNETEC.Managers;
using UnityEngine;

namespace IXNETEC.Views
{
    public class DecorationListView : BaseView
    {
        /// <summary>
        /// Cached manager backing the property below; read it through the property, since this
        /// field stays null until the first access resolves it.
        /// </summary>
        private IsoSortingManager _IsoSortingManager;

        public IsoSortingManager IsoSortingManager
        {
            get
            {
                // Resolved once on first read and reused afterwards, so callers never handle a
                // null manager.
                if (_IsoSortingManager == null)
                {
                    _IsoSortingManager = SC.Resolve<IsoSortingManager>();
                }
                return _IsoSortingManager;
            }
        }

        /// <summary>
        /// One entry per child of the "Desk" container, filled by ReferenceDecorationObject; each
        /// entry's Spot is the number after the last '_' in the child's name.
        /// </summary>
        public List<DecorationObject> DeskList = new List<DecorationObject>();
        public List<DecorationObject> ComputerList = new List<DecorationObject>();
        /// <summary>
        /// Chair children whose names do not contain "Arm"; their parity rule for back and front
        /// sprites is the reverse of desks and computers.
        /// </summary>
        public List<DecorationObject> ChairList = new List<DecorationObject>();
        /// <summary>
        /// Chair children whose names contain "Arm"; AssignDecoration shows or hides these through
        /// sprite alpha, so their game objects stay active.
        /// </summary>
        public List<DecorationObject> ChairArmList = new List<DecorationObject>();
        /// <summary>
        /// Prefab-type containers: only Transform is set, when a child of the decoration container
        /// has the matching name. AssignDecoration dereferences these, so each type the user owns
        /// needs its container in the scene.
        /// </summary>
        public DecorationObject Entertainment;
        public DecorationObject DecorationPiece;
        public DecorationObject WallPiece;
        public DecorationObject OfficePiece;
        public DecorationObject OfficeCompanion;
        public DecorationObject FortuneSpot;
        public DecorationObject Mat;
        /// <summary>
        /// Filled from children of "Boss Spot": a child whose name contains "Desk" becomes BossDesk
        /// and every other child overwrites BossChair, so the last such child wins.
        /// </summary>
        public DecorationObject BossChair;
        public DecorationObject BossDesk;
        public DecorationObject BossFailSpot;
        public DecorationObject Background;
        /// <summary>
        /// Transform of the instantiated fortune spot prefab, used as the effect position; it is
        /// null until one is instantiated, and trigger handlers then do nothing. After that object
        /// is destroyed, Unity's overloaded null comparison makes the checks treat it as null.
        /// </summary>
        Transform _fortuneSpotTransform;

        public void Init()
        {
            // Must run first, because AssignAllDecoration reads the spot lists and container
            // fields filled here.
            ReferenceDecorationObject();
            AssignAllDecoration();
            Subscribe();
            // Runs after all sprites and prefabs are in place so the sorting manager's list
            // includes the new objects.
            IsoSortingManager.UpdateIsoObjectList();
        }

        /// <summary>
        /// Every decoration type gets a DecorationId watcher, only the "Fortune Spot" type also
        /// watches its four trigger properties, and each trader spot's Show flag drives
        /// OnShowChanged. Each subscription goes through AddDisposable so that ClearDisposables can
        /// drop the whole set.
        /// </summary>
        public void Subscribe()
        {
            foreach (var userDecorationType in UserService.GetUserDecorationTypeList())
            {
                // The trailing userDecorationType is what the handler later receives as its object
                // parameter and casts back, which tells it which type changed.
                AddDisposable(PropertyWeakSubscription.Subscribe(userDecorationType, () => userDecorationType.DecorationId, OnDecorationIdChanged, userDecorationType));
                if (userDecorationType.DecorationType == "Fortune Spot")
                {
                    AddDisposable(PropertyWeakSubscription.Subscribe(userDecorationType, () => userDecorationType.TriggerEarnCoin, OnTriggerEarnCoinChanged, userDecorationType));
                    AddDisposable(PropertyWeakSubscription.Subscribe(userDecorationType, () => userDecorationType.TriggerEarnLearning, OnTriggerEarnLearningChanged, userDecorationType));
                    AddDisposable(PropertyWeakSubscription.Subscribe(userDecorationType, () => userDecorationType.TriggerPopGem, OnTriggerPopGemChanged, userDecorationType));
                    AddDisposable(PropertyWeakSubscription.Subscribe(userDecorationType, () => userDecorationType.TriggerPopToken, OnTriggerPopTokenChanged, userDecorationType));
                }
            }
            foreach (var userTraderSpot in UserService.GetUserTraderSpotList())
            {
                // No state is passed here: OnShowChanged repaints desk, chair and computer
                // whichever trader spot changed.
                AddDisposable(PropertyWeakSubscription.Subscribe(userTraderSpot, () => userTraderSpot.Show, OnShowChanged));
            }
        }

        /// <summary>
        /// Leaves the spot lists and container fields from Init in place. Only the subscriptions
        /// and assignments are rebuilt against the user's current lists, clearing first so the old
        /// map's subscriptions are replaced rather than added to.
        /// </summary>
        public void OnWorldMapChanged()
        {
            ClearDisposables();
            Subscribe();
            AssignAllDecoration();
            // Re-applies trader spot visibility to desk, chair and computer sprites and refreshes
            // the iso list; TopoSort then orders it.
            OnShowChanged();
            IsoSortingManager.UpdateIsoObjectList();
            IsoSortingManager.TopoSort();
        }

        /// <summary>
        /// Repaints only the changed type, then rebuilds and topologically sorts the iso list so
        /// that added or removed objects draw in the right order.
        /// </summary>
        public void OnDecorationIdChanged(object userDecorationType)
        {
            AssignDecoration(userDecorationType as Business.UserDecorationType);
            IsoSortingManager.UpdateIsoObjectList();
            IsoSortingManager.TopoSort();
        }

        /// <summary>
        /// Only the fortune spot position is used; the new trigger value itself is not read for the
        /// coin and learning effects.
        /// </summary>
        public void OnTriggerEarnCoinChanged(object userDecorationType)
        {
            if (_fortuneSpotTransform != null)
                EffectManager.EarnCoinEffect(_fortuneSpotTransform.position);
        }

        public void OnTriggerEarnLearningChanged(object userDecorationType)
        {
            if (_fortuneSpotTransform != null)
                EffectManager.EarnLearningEffect(_fortuneSpotTransform.position);
        }

        /// <summary>
        /// The amount is the current TriggerPopGem value, and zero or less plays nothing. For
        /// example, a value of 5 plays PopGemEffect with 5 at the spot, and the callback calls
        /// EarnGem(5). The lambda captures the local, so later changes to the property do not alter
        /// that reward. Without a fortune spot instance, no effect plays and no gem is granted.
        /// </summary>
        public void OnTriggerPopGemChanged(object userDecorationType)
        {
            if (_fortuneSpotTransform == null)
                return;

            int gemAmount = (userDecorationType as Business.UserDecorationType).TriggerPopGem;
            if (gemAmount > 0)
                EffectManager.PopGemEffect(_fortuneSpotTransform.position, gemAmount, () => UserService.EarnGem(gemAmount));
        }

        /// <summary>
        /// Same flow as gems: the TriggerPopToken value is captured, and EarnToken runs only from
        /// the effect's callback and only when the amount is above zero.
        /// </summary>
        public void OnTriggerPopTokenChanged(object userDecorationType)
        {
            if (_fortuneSpotTransform == null)
                return;

            int tokenAmount = (userDecorationType as Business.UserDecorationType).TriggerPopToken;
            if (tokenAmount > 0)
                EffectManager.PopTokenEffect(_fortuneSpotTransform.position, tokenAmount, () => UserService.EarnToken(tokenAmount));
        }

        /// <summary>
        /// These three types are the only ones whose visibility depends on trader spots. Their
        /// names must match the case labels in AssignDecoration, since the lookup is by string.
        /// </summary>
        public void OnShowChanged()
        {
            ViewManager.DecorationListView.AssignDecoration(UserService.GetUserDecorationType("Desk"));
            ViewManager.DecorationListView.AssignDecoration(UserService.GetUserDecorationType("Chair"));
            ViewManager.DecorationListView.AssignDecoration(UserService.GetUserDecorationType("Computer"));
            IsoSortingManager.UpdateIsoObjectList();
        }

        /// <summary>
        /// Clears the four lists before refilling them, so repeated calls do not duplicate spots;
        /// single-object fields are simply overwritten. An active object tagged
        /// "DecorationContainer" must exist, because FindGameObjectWithTag returns null otherwise.
        /// </summary>
        public void ReferenceDecorationObject()
        {
            DeskList.Clear();
            ComputerList.Clear();
            ChairList.Clear();
            ChairArmList.Clear();
            // Each direct child is a container named after a decoration type, and its own children
            // are the spots.
            foreach (Transform container in GameObject.FindGameObjectWithTag("DecorationContainer").transform)
            {
                switch (container.name)
                {
                    case "Entertainment":
                        Entertainment = new DecorationObject { Transform = container };
                        break;
                    case "Decoration Piece":
                        DecorationPiece = new DecorationObject { Transform = container };
                        break;
                    case "Wall Piece":
                        WallPiece = new DecorationObject { Transform = container };
                        break;
                    case "Office Piece":
                        OfficePiece = new DecorationObject { Transform = container };
                        break;
                    case "Office Companion":
                        OfficeCompanion = new DecorationObject { Transform = container };
                        break;
                    case "Fortune Spot":
                        FortuneSpot = new DecorationObject { Transform = container };
                        break;
                    case "Mat":
                        Mat = new DecorationObject { Transform = container };
                        break;
                    case "Boss Fail Spot":
                        BossFailSpot = new DecorationObject { Transform = container };
                        break;
                    case "Background":
                        Background = new DecorationObject { Transform = container };
                        break;
                }
                // Every child of every container, prefab containers included, becomes a
                // DecorationObject, so each name must end in "_<integer>" or int.Parse throws. For
                // example, "Desk_3" gives Spot 3. Only the Desk, Computer, Chair and Boss Spot
                // containers keep these objects.
                foreach (Transform spot in container)
                {
                    DecorationObject decorationObject = new DecorationObject
                    {
                        DecorationImage = spot.GetComponent<SpriteRenderer>(),
                        Spot = int.Parse(spot.name.Split('_').Last()),
                    };

                    switch (container.name)
                    {
                        case "Desk":
                            DeskList.Add(decorationObject); break;
                        case "Computer":
                            ComputerList.Add(decorationObject); break;
                        case "Chair":
                            // For example, "Chair_Arm_2" goes to ChairArmList with Spot 2, and
                            // "Chair_2" goes to ChairList.
                            if (spot.name.Contains("Arm"))
                            {
                                ChairArmList.Add(decorationObject);
                            }
                            else
                            {
                                ChairList.Add(decorationObject);
                            }
                            break;
                        case "Boss Spot":
                            if (spot.name.Contains("Desk"))
                            {
                                BossDesk = decorationObject;
                            }
                            else
                            {
                                BossChair = decorationObject;
                            }
                            break;
                        default: break;
                    }
                }
            }
        }

        /// <summary>
        /// Applies every type the user holds; types with no matching case in AssignDecoration are
        /// ignored.
        /// </summary>
        public void AssignAllDecoration()
        {
            foreach (var userDecorationType in UserService.GetUserDecorationTypeList())
            {
                AssignDecoration(userDecorationType);
            }
        }

        /// <summary>
        /// For sprite types, the name is Decoration.Image plus a suffix looked up in MapAtlas; a
        /// null Decoration or a missing sprite hides the spot. Prefab types destroy the container's
        /// children, then load "Decorations/" plus Decoration.Prefab, leaving the container empty
        /// when Decoration is null or the load fails.
        /// </summary>
        public void AssignDecoration(Business.UserDecorationType userDecorationType)
        {
            switch (userDecorationType.DecorationType)
            {
                #region Desk Spot
                case "Desk":
                    {
                        foreach (var spot in DeskList)
                        {
                            Sprite sprite;
                            // Odd spots take the back view and even spots the front. For example,
                            // Image "d1" at spot 3 gives "d1_back", and at spot 4 gives
                            // "d1_front".
                            if (spot.Spot % 2 == 1)
                            {
                                sprite = (userDecorationType.Decoration != null) ? GetDecorationSprite(userDecorationType.Decoration.Image + "_back") : null;
                            }
                            else
                            {
                                sprite = (userDecorationType.Decoration != null) ? GetDecorationSprite(userDecorationType.Decoration.Image + "_front") : null;
                            }
                            if (sprite != null)
                            {
                                spot.DecorationImage.sprite = sprite;
                                // Shown only when the trader spot with the same number has Show
                                // set, so GetUserTraderSpot must return an object for each spot
                                // number.
                                spot.DecorationImage.gameObject.SetActive(UserService.GetUserTraderSpot(spot.Spot).Show);
                            }
                            else
                            {
                                spot.DecorationImage.gameObject.SetActive(false);
                            }
                        }
                        break;
                    }
                #endregion
                #region Computer Spot
                case "Computer":
                    {
                        foreach (var spot in ComputerList)
                        {
                            Sprite sprite;
                            // Same parity rule as desks: odd spots take "_back" and even spots
                            // "_front".
                            if (spot.Spot % 2 == 1)
                            {
                                sprite = (userDecorationType.Decoration != null) ? GetDecorationSprite(userDecorationType.Decoration.Image + "_back") : null;
                            }
                            else
                            {
                                sprite = (userDecorationType.Decoration != null) ? GetDecorationSprite(userDecorationType.Decoration.Image + "_front") : null;
                            }
                            if (sprite != null)
                            {
                                spot.DecorationImage.sprite = sprite;
                                spot.DecorationImage.gameObject.SetActive(UserService.GetUserTraderSpot(spot.Spot).Show);
                            }
                            else
                            {
                                spot.DecorationImage.gameObject.SetActive(false);
                            }
                        }
                        break;
                    }
                #endregion
                #region Entertainment
                case "Entertainment":
                    {
                        foreach (Transform t in Entertainment.Transform)
                        {
                            // Unity defers Destroy to the end of the frame, so the old child still
                            // exists alongside the new instance during this frame.
                            GameObject.Destroy(t.gameObject);
                        }
                        if (userDecorationType.Decoration == null)
                            break;
                        // The "as" cast gives null when nothing is found at the path or the asset
                        // is not a GameObject, and the container then stays empty.
                        GameObject prefab = Resources.Load("Decorations/" + userDecorationType.Decoration.Prefab) as GameObject;
                        if (prefab != null)
                        {
                            GameObject go = GameObject.Instantiate(prefab) as GameObject;
                            // SetParent with one argument keeps the instance's world position
                            // rather than placing it relative to the container.
                            go.transform.SetParent(Entertainment.Transform);
                        }
                        break;
                    }
                #endregion
                #region Decoration Piece
                case "Decoration Piece":
                    {
                        foreach (Transform t in DecorationPiece.Transform)
                        {
                            GameObject.Destroy(t.gameObject);
                        }
                        if (userDecorationType.Decoration == null)
                            break;
                        GameObject prefab = Resources.Load("Decorations/" + userDecorationType.Decoration.Prefab) as GameObject;
                        if (prefab != null)
                        {
                            GameObject go = GameObject.Instantiate(prefab) as GameObject;
                            go.transform.SetParent(DecorationPiece.Transform);
                        }
                        break;
                    }
                #endregion
                #region Wall Piece
                case "Wall Piece":
                    {
                        foreach (Transform t in WallPiece.Transform)
                        {
                            GameObject.Destroy(t.gameObject);
                        }
                        if (userDecorationType.Decoration == null)
                            break;
                        GameObject prefab = Resources.Load("Decorations/" + userDecorationType.Decoration.Prefab) as GameObject;
                        if (prefab != null)
                        {
                            GameObject go = GameObject.Instantiate(prefab) as GameObject;
                            go.transform.SetParent(WallPiece.Transform);
                        }
                        break;
                    }
                #endregion
                #region Office Piece
                case "Office Piece":
                    {
                        foreach (Transform t in OfficePiece.Transform)
                        {
                            GameObject.Destroy(t.gameObject);
                        }
                        if (userDecorationType.Decoration == null)
                            break;
                        GameObject prefab = Resources.Load("Decorations/" + userDecorationType.Decoration.Prefab) as GameObject;
                        if (prefab != null)
                        {
                            GameObject go = GameObject.Instantiate(prefab) as GameObject;
                            go.transform.SetParent(OfficePiece.Transform);
                        }
                        break;
                    }
                #endregion
                #region Office Companion
                case "Office Companion":
                    {
                        foreach (Transform t in OfficeCompanion.Transform)
                        {
                            GameObject.Destroy(t.gameObject);
                        }
                        if (userDecorationType.Decoration == null)
                            break;
                        GameObject prefab = Resources.Load("Decorations/" + userDecorationType.Decoration.Prefab) as GameObject;
                        if (prefab != null)
                        {
                            GameObject go = GameObject.Instantiate(prefab) as GameObject;
                            go.transform.SetParent(OfficeCompanion.Transform);
                        }
                        break;
                    }
                #endregion
                #region Chair Spot
                case "Chair":
                    {
                        foreach (var spot in ChairList)
                        {
                            Sprite sprite;
                            // Reverse of desks and computers: even spots take "_back" and odd
                            // spots "_front". For example, spot 2 gives Image + "_back".
                            if (spot.Spot % 2 == 0)
                            {
                                sprite = (userDecorationType.Decoration != null) ? GetDecorationSprite(userDecorationType.Decoration.Image + "_back") : null;
                            }
                            else
                            {
                                sprite = (userDecorationType.Decoration != null) ? GetDecorationSprite(userDecorationType.Decoration.Image + "_front") : null;
                            }
                            if (sprite != null)
                            {
                                spot.DecorationImage.sprite = sprite;
                                spot.DecorationImage.gameObject.SetActive(UserService.GetUserTraderSpot(spot.Spot).Show);
                            }
                            else
                            {
                                spot.DecorationImage.gameObject.SetActive(false);
                            }
                        }
                        // Arm spots all use the "_back_arm" sprite and toggle alpha between 1 and
                        // 0 instead of SetActive.
                        foreach (var spot in ChairArmList)
                        {
                            Sprite sprite;
                            sprite = (userDecorationType.Decoration != null) ? GetDecorationSprite(userDecorationType.Decoration.Image + "_back_arm") : null;
                            if (sprite != null)
                            {
                                spot.DecorationImage.sprite = sprite;
                                spot.DecorationImage.color = (UserService.GetUserTraderSpot(spot.Spot).Show) ? new Color(1, 1, 1, 1) : new Color(1, 1, 1, 0);
                            }
                            else
                            {
                                spot.DecorationImage.color = new Color(1, 1, 1, 0);
                            }
                        }
                        break;
                    }
                #endregion
                #region Fortune Spot
                case "Fortune Spot":
                    {
                        foreach (Transform t in FortuneSpot.Transform)
                        {
                            GameObject.Destroy(t.gameObject);
                        }
                        if (userDecorationType.Decoration == null)
                            break;
                        GameObject prefab = Resources.Load("Decorations/" + userDecorationType.Decoration.Prefab) as GameObject;
                        if (prefab != null)
                        {
                            GameObject go = GameObject.Instantiate(prefab) as GameObject;
                            go.transform.SetParent(FortuneSpot.Transform);
                            // Updated only when a prefab is instantiated; with a null decoration
                            // or a failed load, the field keeps pointing at the object just
                            // destroyed.
                            _fortuneSpotTransform = go.transform;
                        }
                        break;
                    }
                #endregion
                #region Mat Spot
                case "Mat":
                    {
                        foreach (Transform t in Mat.Transform)
                        {
                            GameObject.Destroy(t.gameObject);
                        }
                        if (userDecorationType.Decoration == null)
                            break;
                        GameObject prefab = Resources.Load("Decorations/" + userDecorationType.Decoration.Prefab) as GameObject;
                        if (prefab != null)
                        {
                            GameObject go = GameObject.Instantiate(prefab) as GameObject;
                            go.transform.SetParent(Mat.Transform);
                        }
                        break;
                    }
                #endregion
                #region Boss Spot Chair
                case "Boss Spot":
                    {
                        Sprite sprite;

                        // The desk uses the bare Image name and the chair uses Image + "_chair".
                        // Each is shown whenever its sprite is found, independent of trader spots.
                        sprite = (userDecorationType.Decoration != null) ? GetDecorationSprite(userDecorationType.Decoration.Image) : null;
                        if (sprite != null)
                        {
                            BossDesk.DecorationImage.sprite = sprite;
                            BossDesk.DecorationImage.gameObject.SetActive(true);
                        }
                        else
                        {
                            BossDesk.DecorationImage.gameObject.SetActive(false);
                        }

                        sprite = (userDecorationType.Decoration != null) ? GetDecorationSprite(userDecorationType.Decoration.Image + "_chair") : null;
                        if (sprite != null)
                        {
                            BossChair.DecorationImage.sprite = sprite;
                            BossChair.DecorationImage.gameObject.SetActive(true);
                        }
                        else
                        {
                            BossChair.DecorationImage.gameObject.SetActive(false);
                        }
                        break;
                    }
                #endregion
                #region Boss Fail Spot Chair
                case "Boss Fail Spot":
                    {
                        foreach (Transform t in BossFailSpot.Transform)
                        {
                            GameObject.Destroy(t.gameObject);
                        }
                        if (userDecorationType.Decoration == null)
                            break;
                        GameObject prefab = Resources.Load("Decorations/" + userDecorationType.Decoration.Prefab) as GameObject;
                        if (prefab != null)
                        {
                            GameObject go = GameObject.Instantiate(prefab) as GameObject;
                            go.transform.SetParent(BossFailSpot.Transform);
                        }
                        break;
                    }
                #endregion
                #region Background
                case "Background":
                    {
                        // Same clear-then-instantiate flow as the other prefab types, with the
                        // null check wrapping the load instead of breaking early.
                        foreach (Transform t in Background.Transform)
                            GameObject.Destroy(t.gameObject);
                        if (userDecorationType.Decoration != null)
                        {
                            GameObject prefab = Resources.Load("Decorations/" + userDecorationType.Decoration.Prefab) as GameObject;
                            if (prefab != null)
                            {
                                GameObject go = GameObject.Instantiate(prefab) as GameObject;
                                go.transform.SetParent(Background.Transform);
                            }
                        }
                        break;
                    }
                #endregion
                default: break;
            }
        }

        /// <summary>
        /// Name lookup in ViewManager.MapAtlas; callers treat a null result as "hide this spot".
        /// </summary>
        public Sprite GetDecorationSprite(string spriteName)
        {
            return ViewManager.MapAtlas.GetSprite(spriteName);
        }
    }
}
