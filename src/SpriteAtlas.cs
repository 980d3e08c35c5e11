/*
 * Loads every Sprite under a Resources path at Awake into a name-keyed dictionary that GetSprite
 * reads.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// It can auto-load only sprites in a folder.
/// </summary>
public class SpriteAtlas : MonoBehaviour
{
	public string FilePath;

	/// <summary>
	/// Created lazily, so GetSprite works before Awake or with an empty FilePath and returns null.
	/// </summary>
	private Dictionary<string, Sprite> _spriteDictionary;
	public Dictionary<string, Sprite> SpriteDictionary
	{
		get
		{
			if (this._spriteDictionary == null)
			{
				this._spriteDictionary = new Dictionary<string, Sprite>();
			}
			return this._spriteDictionary;
		}
	}

	public void Awake()
	{
		if (!string.IsNullOrEmpty(this.FilePath))
		{
			var sprites = Resources.LoadAll<Sprite>(this.FilePath);
			foreach (var s in sprites)
			{
				// Sprites sharing a name overwrite each other, so the last one loaded wins.
				this.SpriteDictionary[s.name] = s;
			}
		}
	}

	public Sprite GetSprite(string spriteName)
	{
		if (this.SpriteDictionary.ContainsKey(spriteName))
		{
			return this.SpriteDictionary[spriteName];
		}

		return null;
	}
}
