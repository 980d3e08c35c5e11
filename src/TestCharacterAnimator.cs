/*
 * Plays frame-by-frame sprite animations on head, body and optional background renderers. Frame
 * names come from CharacterAtlas, with [ID] replaced by the character id or by a Body override.
 * Play and ForcePlay set the animation and starting frame, draw that frame at once, and restart
 * the PlayAnimation coroutine. That coroutine advances frames at FPS times FPSMultiplier and
 * pauses while DisableAnimation is set. CurrentAnimation and CurrentFrame are shared between the
 * public calls and that coroutine. FlipTo mirrors the object through its x scale, and GetFacing
 * reads that scale back.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class TestCharacterAnimator : MonoBehaviour
{
	public float FPSMultiplier = 1f;

	#region classes
	[System.Serializable]
	public class AnimationTrigger
	{
		public int Frame;
		public string Name;
	}

	[System.Serializable]
	public class Animation
	{
		public string Name;
		public string[] HeadFrames;
		public string[] BodyFrames;
		public string[] BgFrames;
		public AnimationTrigger[] Triggers;
		/// <summary>
		/// Each frame lasts 1/FPS seconds divided by FPSMultiplier, so 4 FPS gives 0.25 s, or 0.125
		/// s with a multiplier of 2.
		/// </summary>
		public float FPS = 4f;
	}
	#endregion

	#region properties
	public bool Playing { get; private set; }
	public Animation CurrentAnimation { get; private set; }
	public int CurrentFrame { get; private set; }
	public bool Loop { get; private set; }
	#endregion

	#region editable properties
	[Header("Character info")]
	public int CharacterId = 0;
	public string Body = "";

	[Header("Sprites")]
	public SpriteRenderer HeadSprite;
	public SpriteRenderer BodySprite;
	public SpriteRenderer BgSprite;
	
	public Animation[] Animations;
	public string InitAnimation;

	public bool DisableAnimation = false;

	public Atlas CharacterAtlas;
	#endregion

	#region unity callbacks
	private void Awake()
	{
		if (!HeadSprite)
		{
			Debug.LogError("no head sprite!");
		}

		if (!BodySprite)
		{
			Debug.LogError("no body sprite!");
		}
	}

	void OnEnable()
	{
		if (InitAnimation != string.Empty)
		{
			Play(InitAnimation);
		}
	}
	
	void OnDisable()
	{
		Playing = false;
		CurrentAnimation = null;
	}

	void OnDestroy()
	{
		StopAllCoroutines();
	}
	#endregion	

	/// <summary>
	/// If the first head frame of the first animation has no sprite for the new id, id 101 is used
	/// instead. The current head and body sprites are then swapped by replacing the old id text in
	/// their names.
	/// </summary>
	public void AssignCharacterId(int characterId, string body = "")
	{
		int oldCharacterId = CharacterId;
		CharacterId = characterId;
		Body = body;

		if (CharacterAtlas.GetSprite(Animations[0].HeadFrames[0].Replace("[ID]", CharacterId.ToString())) == null)
		{
			CharacterId = 101;
		}

		HeadSprite.sprite = CharacterAtlas.GetSprite(HeadSprite.sprite.name.Replace(oldCharacterId.ToString(), CharacterId.ToString()));
		BodySprite.sprite = CharacterAtlas.GetSprite(BodySprite.sprite.name.Replace(oldCharacterId.ToString(), CharacterId.ToString()));
	}

	/// <summary>
	/// If the animation is already current, nothing restarts; use ForcePlay to restart it.
	/// </summary>
	public void Play(string name, bool loop = true, int startFrame = 0)
	{
		Animation nextAnimation = GetAnimation(name);

		if (nextAnimation != null)
		{
			if (nextAnimation != CurrentAnimation)
			{
				ForcePlay(name, loop, startFrame);
			}
		}
		else
		{
			Debug.LogWarning("could not find animation: " + name);
		}
	}

	public void ForcePlay(string name, bool loop = true, int startFrame = 0)
	{
		Animation nextAnimation = GetAnimation(name);

		if (nextAnimation == null)
		{
			return;
		}

		Loop = loop;
		CurrentAnimation = nextAnimation;
		Playing = true;
		CurrentFrame = startFrame;

		// The starting frame is drawn immediately, so startFrame must be a valid index into the
		// head and body frame arrays.
		HeadSprite.sprite = CharacterAtlas.GetSprite(nextAnimation.HeadFrames[CurrentFrame].Replace("[ID]", CharacterId.ToString()));

		if (!string.IsNullOrEmpty(Body))
		{
			// A non-empty Body fills [ID] in body frames, so the body can come from a different id
			// than the head.
			BodySprite.sprite = CharacterAtlas.GetSprite(nextAnimation.BodyFrames[CurrentFrame].Replace("[ID]", Body));
		}
		else
		{
			BodySprite.sprite = CharacterAtlas.GetSprite(nextAnimation.BodyFrames[CurrentFrame].Replace("[ID]", CharacterId.ToString()));
		}

		if (BgSprite != null)
		{
			if (nextAnimation.BgFrames.Length > 0 && !DisableAnimation)
			{
				BgSprite.gameObject.SetActive(true);
				// Background frames cycle by modulo, so frame 5 with two background frames shows
				// index 1.
				BgSprite.sprite = CharacterAtlas.GetSprite(nextAnimation.BgFrames[CurrentFrame % nextAnimation.BgFrames.Length]);
			}
			else
			{
				BgSprite.gameObject.SetActive(false);
			}
		}

		// Stopping every coroutine first leaves only one PlayAnimation loop changing frames.
		StopAllCoroutines();
		StartCoroutine(PlayAnimation(CurrentAnimation));
	}

	/// <summary>
	/// If the current animation is one of otherNames, name starts at the current frame wrapped to
	/// its head frame count. The later Play call then finds name already current and does nothing.
	/// Otherwise name starts at wantFrame.
	/// </summary>
	public void SlipPlay(string name, int wantFrame, params string[] otherNames)
	{
		for (int i = 0; i < otherNames.Length; i++)
		{
			if (CurrentAnimation != null && CurrentAnimation.Name == otherNames[i])
			{
				Animation slipAnimation = GetAnimation(name);
				int slipFrame = (slipAnimation != null && slipAnimation.HeadFrames.Length > 0) ? CurrentFrame % slipAnimation.HeadFrames.Length : CurrentFrame;
				Play(name, true, slipFrame);
				break;
			}
		}

		Play(name, true, wantFrame);
	}

	public bool IsPlaying(string name)
	{
		return CurrentAnimation != null && CurrentAnimation.Name == name;
	}
	
	public Animation GetAnimation(string name)
	{
		foreach (var animation in Animations)
		{
			if (animation.Name == name)
			{
				return animation;
			}
		}

		return null;
	}
	
	IEnumerator PlayAnimation(Animation animation)
	{
		float timer = 0f;

		var delay = 1f / animation.FPS;

		// A non-looping run ends once the last head frame is reached. A looping run ends only when
		// its coroutine is stopped.
		while (Loop || CurrentFrame < animation.HeadFrames.Length - 1)
		{
			while (timer < delay / FPSMultiplier)
			{
				while (DisableAnimation)
				{
					// Yielding a number waits a single frame, not 0.01 seconds.
					yield return 0.01f;
				}

				timer += Time.deltaTime;

				yield return 0.01f;
			}

			// Several frames may be skipped after a slow frame: with a 0.25 s delay and 0.6 s
			// gathered, the loop advances two frames and keeps 0.1 s.
			while (timer >= delay / FPSMultiplier)
			{
				while (DisableAnimation)
				{
					yield return 0.01f;
				}

				timer -= delay / FPSMultiplier;

				NextFrame(animation);
			}

			HeadSprite.sprite = CharacterAtlas.GetSprite(animation.HeadFrames[CurrentFrame].Replace("[ID]", CharacterId.ToString()));

			if (!string.IsNullOrEmpty(Body))
			{
				BodySprite.sprite = CharacterAtlas.GetSprite(animation.BodyFrames[CurrentFrame].Replace("[ID]", Body));
			}
			else
			{
				BodySprite.sprite = CharacterAtlas.GetSprite(animation.BodyFrames[CurrentFrame].Replace("[ID]", CharacterId.ToString()));
			}

			if (BgSprite != null && animation.BgFrames.Length > 0)
			{
				BgSprite.sprite = CharacterAtlas.GetSprite(animation.BgFrames[CurrentFrame % animation.BgFrames.Length]);
			}
		}
        
		// Clearing the animation lets Play start the same animation again after a non-looping run
		// ends.
		CurrentAnimation = null;
	}

	/// <summary>
	/// When looping, the frame wraps to 0; otherwise it holds on the last frame.
	/// </summary>
	void NextFrame(Animation animation)
	{
		CurrentFrame++;

		if (CurrentFrame >= animation.HeadFrames.Length)
		{
			if (Loop)
			{
				CurrentFrame = 0;
			}
			else
			{
				CurrentFrame = animation.HeadFrames.Length - 1;
			}
		}
	}

	public int GetFacing()
	{
		// The result is -1 while FlipTo has mirrored the object and 1 otherwise.
		return (int)Mathf.Sign(transform.localScale.x);
	}

	public void FlipTo(float dir)
	{
		if (dir < 0f)
		{
			transform.localScale = new Vector3(-1f, 1f, 1f);
		}
		else
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}

	public void FlipTo(Vector3 position)
	{
		// A target left of this object in world x mirrors it.
		if (position.x - transform.position.x < 0f)
		{
			transform.localScale = new Vector3(-1f, 1f, 1f);
		}
		else
		{
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
	}
    
}
