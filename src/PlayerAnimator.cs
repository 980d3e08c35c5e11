/*
 * Animates a character by swapping sprites on head, body, accessory and background renderers.
 * Awake indexes Animations by name and initializes each one, and OnEnable starts InitAnimation.
 * Play ignores a request for the animation already current. ForcePlay resets frames, draws the
 * first frame and restarts one coroutine that adds frame time and redraws all renderers until a
 * non-looping animation ends. Disabling clears Playing and CurrentAnimation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace IXNETEC.Views;

public class PlayerAnimator : MonoBehaviour 
{
	const string InfoBody = "body";

	const string DetailHead = "head";
	const string DetailBody = "body";
	const string DetailAccessory = "accessory";
	const string DetailBg = "bg";

	[Header("Sprites")]
	public SpriteRenderer HeadSprite;
	public SpriteRenderer BodySprite;
	public SpriteRenderer BgSprite;
	public SpriteRenderer AccessorySprite;

	public AnimationInfo[] Animations;
	public string InitAnimation;
	public bool DisableAnimation = false;

	//animation store state
	public AnimationInfo CurrentAnimation { get; private set; }
	public bool Playing { get; private set; }
	public bool Loop { get; private set; }

	/// <summary>
	/// Maps each animation name to its index in Animations. GetAnimationInfo reads it, so Init (run
	/// from Awake) must happen before any lookup.
	/// </summary>
	Dictionary<string, int> _animationIndexDictionary;

	void Init()
	{
		_animationIndexDictionary = new Dictionary<string, int>();

		for (int i = 0; i < Animations.Length; i++) 
		{
			// A duplicate name overwrites the earlier entry, so the last animation with that name
			// wins.
			_animationIndexDictionary[Animations [i].Name] = i;
			Animations [i].Init ();
		}
	}

	public AnimationInfo GetAnimationInfo(string name)
	{
		int index;
		// Unknown names return null instead of throwing, and ForcePlay then logs a warning.
		if (!_animationIndexDictionary.ContainsKey (name))
			return null;
		
		index = _animationIndexDictionary [name];
		return Animations[index];
	}

	//**************************************
	//Unity Methods
	//**************************************

	void Awake () 
	{
		if(! HeadSprite)
			Debug.LogError("no head sprite!");
		if(! BodySprite)
			Debug.LogError("no body sprite!");

		Init ();
	}

	void OnEnable()
	{
		// Runs on every enable, after Awake. OnDisable cleared CurrentAnimation, so re-enabling
		// restarts InitAnimation from its frame 0.
		if(InitAnimation != string.Empty)
			Play(InitAnimation);
	}

	void OnDisable()
	{
		Playing = false;
		CurrentAnimation = null;
	}

	void OnDestroy()
	{
		StopAllCoroutines ();
	}

	//**************************************
	//Animation related
	//**************************************

	public void Play(string name, bool loop = true, int startFrame = 0)
	{
		// Asking for the current animation again is ignored, loop and startFrame included, so
		// calling this every frame doesn't restart it.
		if(CurrentAnimation==null || CurrentAnimation.Name != name)
			ForcePlay(name, loop, startFrame);
	}

	public void ForcePlay(string name, bool loop = true, int startFrame = 0)
	{
		CurrentAnimation = GetAnimationInfo (name);
		if (CurrentAnimation != null) 
		{
			Loop = loop;
			Playing = true;
			// Every layer starts again at startFrame, wrapped to its length, so a finished
			// animation plays again.
			CurrentAnimation.ResetFrameByRef (startFrame);
			UpdateSprite ();

			// Stops the previous animation's coroutine so that only one loop advances frames. This
			// also stops any other coroutine on this component.
			StopAllCoroutines ();
			StartCoroutine (PlayAnimation(CurrentAnimation));

		}
		else
			Debug.LogWarning("can't find animation " + name);
	}

	public float FPSMultiplier = 1.0f;

	IEnumerator PlayAnimation(AnimationInfo animation)
	{
		// A looping animation runs until it is replaced or stopped. A non-looping one runs until
		// IsAnimationEnd reports its end.
		while ((Loop || (animation != null && !animation.IsAnimationEnd())))
		{
			// With DisableAnimation set, the loop keeps waiting but time doesn't advance, so the
			// current frame stays frozen.
			if(!DisableAnimation)
			{
				animation.AddTime(Time.deltaTime, Loop, FPSMultiplier);
				UpdateSprite();
			}
			yield return new WaitForEndOfFrame();
		}

		// Clearing this after a non-looping animation ends lets a later Play of the same name
		// start it again.
		CurrentAnimation = null;
	}

	public void UpdateSprite()
	{
		if (CurrentAnimation != null) 
		{
			// All four renderers read the same "body" info entry, each with its own detail key.
			AssignSprite (HeadSprite, CurrentAnimation.GetCurrentSprite(InfoBody, DetailHead));
			AssignSprite (BodySprite, CurrentAnimation.GetCurrentSprite(InfoBody, DetailBody));
			AssignSprite (AccessorySprite, CurrentAnimation.GetCurrentSprite(InfoBody, DetailAccessory));
			// The background is hidden when it has no sprite but is never re-activated here.
			AssignSprite (BgSprite, CurrentAnimation.GetCurrentSprite(InfoBody, DetailBg),ignorActive:true);		
		}
	}

	void AssignSprite(SpriteRenderer spriteRender, Sprite sprite, bool ignorActive = false)
	{
		// A null sprite hides the renderer's GameObject rather than clearing the sprite.
		if (sprite == null) 
		{
			spriteRender.gameObject.SetActive (false);
		} else 
		{
			if(!ignorActive) spriteRender.gameObject.SetActive (true);
			spriteRender.sprite = sprite;
		}
	}

	//**************************************
	//Utility Methods
	//**************************************

	public void FlipTo(float dir)
	{
		// Overwrites the whole localScale with x = -1 or 1. A dir of zero faces right.
		if (dir < 0)
			this.transform.localScale = new Vector3 (-1, 1, 1);
		else
			this.transform.localScale = new Vector3 (1, 1, 1);
	}

	public void FlipTo(Vector3 position)
	{
		// Faces toward the given world position. A target at the same x faces right.
		if(position.x - this.transform.position.x < 0)
			this.transform.localScale = new Vector3 (-1, 1, 1);
		else
			this.transform.localScale = new Vector3 (1, 1, 1);
	}

	public bool IsPlaying(string name)
	{
		return CurrentAnimation != null && CurrentAnimation.Name == name;
	}

	public void SlipPlay(string name, int wantFrame, params string[] otherNames)
	{
		// Coming from an animation in otherNames, name starts at frame 0, and the Play below is
		// then ignored because name is current. Coming from any other animation, name starts at
		// wantFrame. If name is already playing, nothing changes.
		for(var i = 0; i < otherNames.Length; i++)
		{
			if(CurrentAnimation != null && CurrentAnimation.Name == otherNames[i])
			{
				Play(name, loop:true, startFrame:0);
				break;
			}
		}
		Play(name, loop:true, startFrame:wantFrame);
	}


}
