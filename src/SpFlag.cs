/// <summary>
/// A sprite source's state in the sprite packer; new sources start JustCreated.
/// </summary>
public enum SpFlag
{
	JustCreated
}
