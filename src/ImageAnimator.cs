/// <summary>
/// A character animated on UI Images (the loading screen's, and the male and female ones of the key
/// and trillionaire panels): an ImageCharaterAnimator.
/// </summary>
public class ImageAnimator : ImageCharaterAnimator
{
}
