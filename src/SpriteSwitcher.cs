/*
 * Cycles the attached SpriteRenderer through SpriteFrames, showing one frame every Interval
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteSwitcher : MonoBehaviour
{
	public float Interval = 0.25f;

	public List<Sprite> SpriteFrames = new List<Sprite>();

	public int Index;

	public float Timer;

	private SpriteRenderer spriteRenderer;

	protected virtual void Awake()
	{
		this.spriteRenderer = this.GetComponent<SpriteRenderer>();
	}

	// Update is called once per frame
	protected virtual void Update()
	{
		this.Timer -= Time.deltaTime;
		if (this.Timer <= 0.0f)
		{
			// Resets to the full Interval and drops any overshoot below zero, so slow frames do
			// not speed up later switches.
			this.Timer = this.Interval;
			if (this.SpriteFrames.Count > 0)
			{
				// Index advances before the frame is shown: with Index 0 and 3 frames, frame 1
				// appears first, then 2, then 0.
				this.Index = (this.Index + 1) % this.SpriteFrames.Count;
				this.spriteRenderer.sprite = this.SpriteFrames[this.Index];
			}
			else
			{
				this.spriteRenderer.sprite = null;
			}
		}
	}
}
