using System.Collections.Generic;
using IXNETEC.Views;
using UnityEngine;

/// <summary>
/// An object of the isometric office: a box in iso space (x and z along the floor, y up) whose
/// corner is Position and whose extent is Size. The transform sits at the projection of Position.
/// IsoSortingManager fills BehindObjects from CompareTo and gives each object its Depth.
/// </summary>
public class IsoObject : MonoBehaviour
{
    [SerializeField]
    private Vector3 _position;

    [SerializeField]
    private Vector3 _size = Vector3.one;

    /// <summary>
    /// IsoSortingManager draws the foreground sprites just above the object and the background
    /// sprite just below it.
    /// </summary>
    public SpriteRenderer FgSprite;
    public SpriteRenderer[] FgSpriteArr;
    public SpriteRenderer BgSprite;

    public List<IsoObject> BehindObjects { get; } = new List<IsoObject>();

    public bool Visited { get; set; }

    private int _depth;

    /// <summary>
    /// The sorting order of the object itself, given to the SpriteRenderer on this object when it
    /// has one.
    /// </summary>
    public int Depth
    {
        get { return _depth; }
        set
        {
            _depth = value;
            var spriteRenderer = GetComponent<SpriteRenderer>();
            if (spriteRenderer != null)
            {
                spriteRenderer.sortingOrder = value;
            }
        }
    }

    public Vector3 Position
    {
        get { return _position; }
        set
        {
            _position = value;
            transform.position = Isometric.isoProjection(value);
        }
    }

    public Vector3 Size
    {
        get { return _size; }
        set { _size = value; }
    }

    /// <summary>
    /// Stands the object on the spot, taking its position and size.
    /// </summary>
    public void AssignSpot(IsoSpot isoSpot)
    {
        Position = isoSpot.Position;
        Size = isoSpot.Size;
    }

    /// <summary>
    /// 1 when this object is in front of the other, -1 when behind, 0 when the boxes do not lie
    /// apart along any axis. The first axis on which they lie apart decides, x, then z, then y:
    /// lower x or z is nearer the viewer, higher y is above.
    /// </summary>
    public int CompareTo(IsoObject other)
    {
        Vector3 min = Position;
        Vector3 max = Position + Size;
        Vector3 otherMin = other.Position;
        Vector3 otherMax = other.Position + other.Size;

        int result = CompareApart(max.x <= otherMin.x, otherMax.x <= min.x);
        if (result == 0)
        {
            result = CompareApart(max.z <= otherMin.z, otherMax.z <= min.z);
        }
        if (result == 0)
        {
            result = CompareApart(min.y >= otherMax.y, otherMin.y >= max.y);
        }
        return result;
    }

    /// <summary>
    /// Flat boxes at the same place lie apart both ways, which decides nothing.
    /// </summary>
    private static int CompareApart(bool inFront, bool behind)
    {
        if (inFront == behind)
        {
            return 0;
        }
        return inFront ? 1 : -1;
    }
}
