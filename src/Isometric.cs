using UnityEngine;

/// <summary>
/// Turns iso space (x and z along the floor, y up) into world space: a 2:1 projection where north
/// (+x) runs up and to the right on screen, east (-z) down and to the right, and y straight up.
/// </summary>
public static class Isometric
{
    /// <summary>
    /// For example (1, 0, 0) gives (1, 0.5, 0) and (0, 0, -1) gives (1, -0.5, 0).
    /// </summary>
    public static Vector3 isoProjection(Vector3 isoPosition)
    {
        return new Vector3(isoPosition.x - isoPosition.z, (isoPosition.x + isoPosition.z) * 0.5f + isoPosition.y, 0f);
    }

    /// <summary>
    /// The unit step in iso space toward a compass direction.
    /// </summary>
    public static Vector3 vectorToIsoDirection(IsoDirection direction)
    {
        switch (direction)
        {
            case IsoDirection.North:
                return new Vector3(1f, 0f, 0f);
            case IsoDirection.East:
                return new Vector3(0f, 0f, -1f);
        }
        return Vector3.zero;
    }
}
