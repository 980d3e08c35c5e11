/*
 * Serializable per-source settings record (identifier, trimming, padding, optional pivot and
 * border), starting out Dirty and flagged JustCreated.
 */
using System;
using UnityEngine;

[Serializable]
public class SpSource
{
	public string Identifier;

	public bool Trim;

	public int PadSize;

	public SpPadStyle PadStyle;

	public bool Dirty = true;

	public SpFlag Flag = SpFlag.JustCreated;

	public bool UseCustomPivot;

	public Vector2 CustomPivot = new Vector2(0.5f, 0.5f);

	public bool UseCustomBorder;

	public Vector4 CustomBorder;
}
