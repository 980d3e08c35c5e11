/*
 * Sprite sorting orders are assigned to the IsoObject children by a topological sort.
 * CalcDependencies gives each object the list of others it compares above. A depth-first visit
 * then numbers each object only after everything in that list, so those objects get lower orders.
 * UpdateIsoObjectList (through Init) must run before TopoSort. Both take the same lock, because
 * TopoSort is also called from GameTimeManager's FixedUpdate. ExecuteInEditMode makes the
 * component run in the editor as well.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Melsatra;
using IXNETEC.Services;

namespace IXNETEC.Managers
{
    [ExecuteInEditMode]
    public class IsoSortingManager : MonoBehaviour
    {
        private UserService _UserService;
        public UserService UserService { get { if (_UserService == null) { _UserService = SC.Resolve<UserService>(); } return _UserService; } }

        int maxDepth;
        List<IsoObject> _isoObjectList;

        public void Init()
        {
            UpdateIsoObjectList();
        }
        
        public void UpdateIsoObjectList()
        {
            lock (_isoLock)
            {
                // This is a snapshot of the active children at call time. Children added later
                // stay unsorted until this method runs again.
                _isoObjectList = GetComponentsInChildren<IsoObject>().ToList();
            }
        }

        /// <summary>
        /// Every pair is compared, so the cost grows with the square of the object count. Visited
        /// is reset here so each sort starts fresh.
        /// </summary>
        public void CalcDependencies(List<IsoObject> isoObjs)
        {
            foreach (IsoObject isoObj in isoObjs)
            {
                if (isoObj == null)
                {
                    continue;
                }

                isoObj.BehindObjects.Clear();
                foreach (IsoObject tempObj in isoObjs)
                {
                    if (isoObj == tempObj)
                        continue;

                    if (isoObj.CompareTo(tempObj) >= 1)
                    {
                        isoObj.BehindObjects.Add(tempObj);
                    }
                }
                isoObj.Visited = false;
            }
        }
        public void TopoSort()
        {
            lock (_isoLock)
            {
                CalcDependencies(_isoObjectList);
                // The reset makes depths restart at 3 on every sort.
                maxDepth = 0;
                foreach (IsoObject isoObj in _isoObjectList)
                {
                    if (isoObj == null)
                    {
                        continue;
                    }

                    visitNode(isoObj);
                }
            }
        }

        void visitNode(IsoObject node)
        {
            if (!node.Visited)
            {
                // Marking the node before recursing ends the search on cycles. A node in a cycle
                // is numbered where the first visit reaches it.
                node.Visited = true;

                foreach (IsoObject behindObj in node.BehindObjects.ToList())
                {
                    visitNode(behindObj);
                }

                // Each node gets a stride of 3: Depth-1 for background, Depth for the object and
                // Depth+1 for foreground. For example, the first node gets 3, with bg 2 and fg 4.
                // A foreground array longer than one takes further orders past Depth+1, and the
                // next node's range moves up to match.
                node.Depth = maxDepth += 3;  // Rendering Layers
                
                if (node.FgSprite != null)
                {
                    node.FgSprite.sortingOrder = node.Depth + 1;
                }

                // Worked example: Depth 3 with three foreground sprites gives orders 4, 5 and 6.
                // maxDepth becomes 5, so the next node gets Depth 8 and background 7, above 6.
                // When FgSprite is also set, it shares order Depth+1 with the first array entry.
                if (node.FgSpriteArr != null && node.FgSpriteArr.Length > 0) 
                {
                    for (int si = 0; si < node.FgSpriteArr.Length; si++)
                    {
                        node.FgSpriteArr[si].sortingOrder = node.Depth + 1 + si;
                    }
                    maxDepth += node.FgSpriteArr.Length - 1;
                }

                if (node.BgSprite != null)
                {
                    node.BgSprite.sortingOrder = node.Depth - 1;
                }
            }
        }

        private System.Object _isoLock = new System.Object();
    }
}
