/*
 * Drives frame-by-frame sprite animation for a character made of separate head, body and optional
 * background renderers. Serialized AnimationInfo entries hold sprite names;
 * UpdateAnimationDictionary resolves them through the view manager's map atlas into cached
 * Animation objects and puts a character id into name templates. Play and ForcePlay choose an
 * animation, show its frame at once and start one PlayAnimation coroutine. That coroutine advances
 * the shared CurrentFrame through NextFrame on a timer scaled by FPSMultiplier. Frame wrapping
 * follows the head-frame count, and body and background sprites are read with the same index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharacterAnimator : MonoBehaviour {

    public int CharacterId;
	//data class
    [System.Serializable] public class AnimationInfo {
		public string Name;
		public string[] HeadFrames;
		public string[] BodyFrames;
		public string[] BgFrames;
		public string[] AccessoryFrames;
        public float FPS = 4;
    }

	/// <summary>
	/// Runtime form of an AnimationInfo with atlas sprites filled in. Instances are cached by name
	/// and refilled in place.
	/// </summary>
	public class Animation {
		public string Name;
		public Sprite[] HeadFrames;
		public Sprite[] BodyFrames;
		public Sprite[] BgFrames;
		public Sprite[] AccessoryFrames;
		public float FPS = 4;
	}



	//animation
    [HeaderAttribute("Sprites")]
    public SpriteRenderer HeadSprite;
    public SpriteRenderer BodySprite;
    public SpriteRenderer BgSprite;
    public SpriteRenderer AccessorySprite;
    /// <summary>
    /// Entries are created once and then reused, so the array lengths fixed when an entry is
    /// created stay the same.
    /// </summary>
    public Dictionary<string, Animation> _animationDictionary = new Dictionary<string, Animation>();
    public AnimationInfo[] Animations;
	public string InitAnimation;

    /// <summary>
    /// Divides the frame delay: 2 plays twice as fast, and 0 makes the delay infinite, so frames
    /// stop advancing.
    /// </summary>
    public float FPSMultiplier = 1;

    /// <summary>
    /// While true, the coroutine waits in 0.05 s steps without advancing, and ForcePlay hides the
    /// background.
    /// </summary>
    public bool DisableAnimation = false;

    private IXNETEC.Managers.ViewManager _ViewManager;
    public string Body { get; set; }

    public Animation CurrentAnimation { get; private set; }
    public int CurrentFrame { get; private set; }
	public bool Playing { get; private set; }
	public bool Loop { get; private set; }


    public IXNETEC.Managers.ViewManager ViewManager
    {
        get
        {
            if (_ViewManager == null)
            {
                _ViewManager = Melsatra.SC.Resolve<IXNETEC.Managers.ViewManager>();
            }
            return _ViewManager;
        }
    }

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

        // Default arguments mean names are looked up as written, "[ID]" included, until
        // AssignCharacter supplies an id.
        UpdateAnimationDictionary();
    }

    /// <summary>
    /// OnDisable clears CurrentAnimation, so on re-enable Play reaches ForcePlay even if the same
    /// animation was running.
    /// </summary>
    private void OnEnable()
    {
        if (InitAnimation != string.Empty)
        {
            Play(InitAnimation);
        }
    }

    private void OnDisable()
    {
        Playing = false;
		CurrentAnimation = null;
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Fetches or creates each Animation and fills its head, body and background sprites from the
    /// atlas. With a positive id, "[ID]" in head names becomes the id; in body names it becomes
    /// Body if non-empty, else the id. For example, "body_[ID]" with id 7 and Body "3" gives
    /// "body_3". On reuse only sprites change, while FPS and array lengths stay as first built.
    /// </summary>
    public virtual void UpdateAnimationDictionary(int characterId = 0,string body = "")
    {
        CharacterId = characterId;
        Body = body;

        foreach (AnimationInfo animationInfo in Animations)
        {
            Animation trueAniamtion;
            if (_animationDictionary.ContainsKey(animationInfo.Name))
            {
                trueAniamtion = _animationDictionary[animationInfo.Name];
            }
            else
            {
                trueAniamtion = new Animation()
                {
                    Name = animationInfo.Name,
                    FPS = animationInfo.FPS,
                    HeadFrames = new Sprite[animationInfo.HeadFrames.Length],
                    BodyFrames = new Sprite[animationInfo.BodyFrames.Length],
                    BgFrames = new Sprite[animationInfo.BgFrames.Length]
                };

                _animationDictionary.Add(animationInfo.Name, trueAniamtion);
            }

            for (int i = 0; i < animationInfo.HeadFrames.Length; i++)
            {
                if (characterId > 0)
                {
                    trueAniamtion.HeadFrames[i] = ViewManager.MapAtlas.GetSprite(animationInfo.HeadFrames[i].Replace("[ID]",CharacterId.ToString()));
                }
                else
                {
                    trueAniamtion.HeadFrames[i] = ViewManager.MapAtlas.GetSprite(animationInfo.HeadFrames[i]);
                }
            }

            for (int i = 0; i < animationInfo.BodyFrames.Length; i++)
            {
                if (characterId > 0)
                {
                    trueAniamtion.BodyFrames[i] = ViewManager.MapAtlas.GetSprite(animationInfo.BodyFrames[i].Replace("[ID]", string.IsNullOrEmpty(Body) ? CharacterId.ToString():Body));
                }
                else
                {
                    trueAniamtion.BodyFrames[i] = ViewManager.MapAtlas.GetSprite(animationInfo.BodyFrames[i]);
                }
            }

            for (int i = 0; i < animationInfo.BgFrames.Length; i++)
            {
                trueAniamtion.BgFrames[i] = ViewManager.MapAtlas.GetSprite(animationInfo.BgFrames[i]);
            }
        }
    }

    public void AssignCharacter(int characterId, string body = "")
    {
        UpdateAnimationDictionary(characterId, body);

        // Shows the re-resolved sprites for the current frame now, rather than at the coroutine's
        // next tick.
        if (CurrentAnimation!=null)
        {
            HeadSprite.sprite = _animationDictionary[CurrentAnimation.Name].HeadFrames[CurrentFrame];
            BodySprite.sprite = _animationDictionary[CurrentAnimation.Name].BodyFrames[CurrentFrame];
        }
    }

    /// <summary>
    /// Does nothing if the animation is already current, so loop and startFrame are ignored then;
    /// ForcePlay restarts it.
    /// </summary>
    public void Play(string name, bool loop = true, int startFrame = 0)
    {
        if (CurrentAnimation == null || CurrentAnimation.Name!=name)
        {
            ForcePlay(name,loop, startFrame);
        }
    }

    /// <summary>
    /// Shows startFrame at once, so it must be a valid index into both head and body frames. An
    /// unknown name only logs a warning and leaves playback unchanged.
    /// </summary>
    public void ForcePlay(string name, bool loop = true, int startFrame = 0)
    {
        Animation animation = GetAnimation(name);
        if (animation != null)
        {
            Loop = loop;
            CurrentAnimation = animation;
            Playing = true;
            CurrentFrame = startFrame;
            HeadSprite.sprite = _animationDictionary[CurrentAnimation.Name].HeadFrames[CurrentFrame];
            BodySprite.sprite = _animationDictionary[CurrentAnimation.Name].BodyFrames[CurrentFrame];
            if (BgSprite != null)
            {
                if (animation.BgFrames.Length > 0 && !DisableAnimation)
                {
                    BgSprite.gameObject.SetActive(true);
                    // Background frames wrap: with 2 of them, frame 5 shows background 1.
                    BgSprite.sprite = animation.BgFrames[CurrentFrame % animation.BgFrames.Length];
                }
                else
                {
                    BgSprite.gameObject.SetActive(false);
                }
            }

            // Only one coroutine may run, because every run shares CurrentFrame and Loop.
            StopAllCoroutines();
            StartCoroutine(PlayAnimation(CurrentAnimation));

        }
        else
        {
            Debug.LogWarning("can't find animation " + name);
        }
    }

    /// <summary>
    /// If the current animation is listed in otherNames, switches to name and keeps the phase:
    /// frame 5 with 4 target head frames starts at frame 1. The final Play then finds name current
    /// and does nothing. Otherwise name starts at wantFrame.
    /// </summary>
    public void SlipPlay(string name, int wantFrame, params string[] otherNames)
    {
        for (int i = 0;i< otherNames.Length;i++)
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
		if (_animationDictionary.ContainsKey(name))
		{
			return _animationDictionary[name];
		}

		return null;
    }

    /// <summary>
    /// Adds Time.deltaTime in 0.01 s polls until a delay has passed, then advances as many frames
    /// as the time covers and keeps the rest. At FPS 4 and multiplier 2 the delay is 0.125 s, so a
    /// timer of 0.3 advances two frames and keeps 0.05. A non-looping run ends on the last head
    /// frame.
    /// </summary>
    private IEnumerator PlayAnimation(Animation animation)
    {
        float timer = 0;
        float delay = 1.0f / animation.FPS;

        while (Loop || CurrentFrame < (animation.HeadFrames.Length - 1))
        {
            while (timer < (delay/FPSMultiplier))
            {
                while (DisableAnimation)
                {
                    yield return new WaitForSeconds(0.05f);
                }

                timer += Time.deltaTime;

                yield return new WaitForSeconds(0.01f);
            }

            while (timer >= (delay/FPSMultiplier))
            {
                while (DisableAnimation)
                {
                    yield return new WaitForSeconds(0.05f);
                }

                timer -= (delay / FPSMultiplier);
                NextFrame(animation);
            }

            // Reads sprites through the dictionary, so sprites swapped in by AssignCharacter show
            // from the next frame.
            HeadSprite.sprite = _animationDictionary[animation.Name].HeadFrames[CurrentFrame];
            BodySprite.sprite = _animationDictionary[animation.Name].BodyFrames[CurrentFrame];
            if (BgSprite != null && animation.BgFrames.Length > 0)
            {
                BgSprite.sprite = animation.BgFrames[CurrentFrame % animation.BgFrames.Length];
            }
        }

		CurrentAnimation = null;
    }

    /// <summary>
    /// Holding the last frame when not looping is what ends the coroutine's outer loop.
    /// </summary>
    private void NextFrame(Animation animation)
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


    /// <summary>
    /// Negative faces left; zero or positive resets the scale to (1,1,1), replacing any other
    /// scale.
    /// </summary>
    public void FlipTo(float dir)
    {
        if (dir < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Direction comes from the target's x relative to this transform's world x.
    /// </summary>
    public void FlipTo(Vector3 position)
    {
        if (position.x - transform.position.x < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }
    }
}
