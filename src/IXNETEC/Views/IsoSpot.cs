namespace IXNETEC.Views
{
    /// <summary>
    /// A named spot of the office that characters walk to, stand or sit at; CharacterListView finds
    /// the spots by name under the "AnimationSpotContainer" object. Position and Size are a Tile's.
    /// </summary>
    public class IsoSpot : Tile
    {
    }
}
