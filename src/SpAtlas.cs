/*
 * Stores an atlas's settings, its source list and its generated sprites as an asset; the fields
 * only hold data and carry no logic.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpAtlas : ScriptableObject {
    public bool AutoUpdate;
    public bool ForceSquare;
    public string Identifier;
    public int Width;
    public int Height;
    public SpPadStyle DefaultPadStyle;
    public Texture2D Texture;
    public bool Dirty = true;
    public bool DefaultTrim = true;
    public int DefaultPadSize = 1;
    public List<SpSource> Sources = new List<SpSource>();
    public List<Sprite> Sprites = new List<Sprite>();
}
