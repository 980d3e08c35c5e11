/// <summary>
/// How the sprite packer pads around a sprite; SpAtlas and SpSource store it.
/// </summary>
public enum SpPadStyle
{
}
