/// <summary>
/// Compass directions on the iso floor; Isometric.vectorToIsoDirection gives their iso vectors.
/// </summary>
public enum IsoDirection
{
    North,
    East
}
