/*
 * Rotates a texture in place by reordering its GetPixels32 array, then writes the pixels back with
 * SetPixels32 and uploads them with Apply.
 */
using UnityEngine;
using System.Linq;

public static class Texture2DExtensions
{
    public enum Rotation
    {
        Left = 0,
        Right = 1,
        HalfCircle = 2
    }

    public static void Rotate(this Texture2D texture, Rotation rotation)
    {
        Color32[] originalPixels = texture.GetPixels32();

        // For Left and Right, each column is read from top row to bottom row: the 2x2 array
        // [a,b,c,d] becomes [c,a,d,b], and Right reverses that to [b,d,a,c].
        var rotatedPixels = rotation == Rotation.HalfCircle
            ? originalPixels.Reverse()
            : Enumerable.Repeat(
                    Enumerable.Range(0, texture.height)
                        .Select(i => i * texture.width)
                        .Reverse()
                        .ToArray(),
                    texture.width)
                .SelectMany((frpi, rowIndex) => frpi.Select(i => originalPixels[i + rowIndex]));

        if (rotation == Rotation.Right)
        {
            rotatedPixels = rotatedPixels.Reverse();
        }

        texture.SetPixels32(rotatedPixels.ToArray());
        texture.Apply();
    }
}
