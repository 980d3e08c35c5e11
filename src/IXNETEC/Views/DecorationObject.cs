/*
 * Holds one decoration spot: its container, sprite renderer and number.
 */
using UnityEngine;

namespace IXNETEC.Views
{
    public class DecorationObject 
    {
        public Transform Transform;
        public SpriteRenderer DecorationImage;
        public int Spot;
    }
}
