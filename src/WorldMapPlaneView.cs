/*
 * Holds the plane and dot images of a world map marker, and caches its RectTransform on first
 * access.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldMapPlaneView : MonoBehaviour {
    public Image ImagePlane;
    public Image ImageDot;

    private RectTransform _rect;

    public RectTransform RectTransform
    {
        get
        {
            if (_rect == null)
            {
                _rect = GetComponent<RectTransform>();
            }

            return _rect;
        }
    }
}
