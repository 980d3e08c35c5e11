/// <summary>
/// An atlas the views look sprites up in by name (ViewManager's UIAtlas, IconAtlas and
/// OverlayAtlas): a SpriteAtlas.
/// </summary>
public class Atlas : SpriteAtlas
{
}
