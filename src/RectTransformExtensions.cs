using UnityEngine;

/// <summary>
/// Size helpers for a RectTransform: width and height are those of its rect, and setting them
/// keeps the current anchors.
/// </summary>
public static class RectTransformExtensions
{
    public static float GetWidth(this RectTransform rectTransform)
    {
        return rectTransform.rect.width;
    }

    public static float GetHeight(this RectTransform rectTransform)
    {
        return rectTransform.rect.height;
    }

    public static void SetWidth(this RectTransform rectTransform, float width)
    {
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
    }

    public static void SetHeight(this RectTransform rectTransform, float height)
    {
        rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }

    public static void SetSize(this RectTransform rectTransform, Vector2 size)
    {
        rectTransform.SetWidth(size.x);
        rectTransform.SetHeight(size.y);
    }
}
