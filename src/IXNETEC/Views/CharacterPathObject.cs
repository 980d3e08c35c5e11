/*
 * Holds one step of a character's path: the iso spot, the animation to play, the facing vector and
 * a teleport flag, all set by the constructor.
 */
using UnityEngine;

namespace IXNETEC.Views
{
    public class CharacterPathObject
    {
        public IsoSpot IsoSpot;
        public string AnimationName;
        public Vector3 Facing;
        public bool Teleport;

        public CharacterPathObject(IsoSpot isoSpot, string animationName,
            Vector3 facing, bool teleport)
        {
            this.IsoSpot = isoSpot;
            this.AnimationName = animationName;
            this.Facing = facing;
            this.Teleport = teleport;
        }

        /// <summary>
        /// Refreshes spot, animation and facing in place, but leaves Teleport as the constructor
        /// set it.
        /// </summary>
        public void Update(IsoSpot isoSpot, string animationName, Vector3 facing)
        {
            this.IsoSpot = isoSpot;
            this.AnimationName = animationName;
            this.Facing = facing;
        }
    }
}
