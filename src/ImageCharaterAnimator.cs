/*
 * Plays named frame animations on up to four UI Image layers (head, body, accessory and
 * background), swapping sprites each frame through a coroutine. OnEnable indexes AnimationInfos by
 * name and starts InitAnimation. Play and ForcePlay pick an AnimationInfo, reset its frame and
 * start PlayAnimation, which advances time and calls UpdateSprite until the animation ends, or
 * forever when looping. AssignSprite keeps each sprite's own pivot by setting the Image pivot from
 * the sprite bounds and restoring the layer position cached in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageCharaterAnimator : MonoBehaviour
{
    [Header("Image")]
    public Image HeadSprite;
    public Image BodySprite;
    public Image BgSprite;
    public Image AccessorySprite;

    public AnimationInfo[] AnimationInfos;
    public AnimationInfo CurrentAnimation{ get; private set;}
    public bool Playing{ get; private set;}
    public bool Loop { get; private set; }
    public string InitAnimation;

    private Dictionary<string, int> _animationIndexDictionary;

    public const string InfoBody = "body";
    public const string InfoBg = "bg";

    public const string DetailHead = "head";
    public const string DetailBody = "body";
    public const string DetailAccessory = "accessory";
    public const string DetailBg = "bg";

    private Vector2 HeadOrgPosition;
    private Vector2 BodyOrgPosition;
    private Vector2 AccessoryOrgPosition;
    private Vector2 BgOrgPosition;

    private void OnEnable()
    {
        _animationIndexDictionary = new Dictionary<string, int>();
        if (AnimationInfos != null)
        {
            for (int i = 0; i < AnimationInfos.Length; i++)
            {
                AnimationInfos[i].Init();
                // Maps each name to its index in AnimationInfos; with duplicate names the later
                // entry wins.
                _animationIndexDictionary[AnimationInfos[i].Name] = i;
            }
        }

        if (InitAnimation != string.Empty)
        {
            Play(InitAnimation, true);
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

    public void Stop()
    {
        Playing = false;
        CurrentAnimation = null;
        StopAllCoroutines();
    }

    public void Play(string name, bool loop = true, int startFrame = 0)
    {
        // If the same name is already current, nothing restarts. After a non-looping animation
        // ends, CurrentAnimation is null, so the same name plays again.
        if (CurrentAnimation == null || CurrentAnimation.Name != name)
        {
            ForcePlay(name, loop, startFrame);
        }
    }

    public void ForcePlay(string name, bool loop = true, int startFrame = 0)
    {
        // An unknown name leaves CurrentAnimation null and logs a warning.
        CurrentAnimation = GetAnimationInfo(name);
        if (CurrentAnimation != null)
        {
            Loop = loop;
            Playing = true;
            // Every layer starts again at startFrame, wrapped to its length, so a finished
            // animation plays again.
            CurrentAnimation.ResetFrameByRef(startFrame);
            UpdateSprite();

            // Stopping old coroutines first keeps only one PlayAnimation advancing frames.
            StopAllCoroutines();
            StartCoroutine(PlayAnimation(CurrentAnimation));
        }
        else
        {
            Debug.LogWarning("can't find animation " + name);
        }
    }

    public void UpdateSprite()
    {
        if (CurrentAnimation != null)
        {
            // Head, body and accessory come from the body layer's details, and the background
            // comes from the bg layer.
            AssignSprite(HeadSprite, CurrentAnimation.GetCurrentSprite(InfoBody, DetailHead), HeadOrgPosition);
            AssignSprite(BodySprite, CurrentAnimation.GetCurrentSprite(InfoBody, DetailBody), BodyOrgPosition);
            AssignSprite(AccessorySprite, CurrentAnimation.GetCurrentSprite(InfoBody, DetailAccessory), AccessoryOrgPosition);
            AssignSprite(BgSprite, CurrentAnimation.GetCurrentSprite(InfoBg, DetailBg), BgOrgPosition);
        }
    }

    public bool IsPlaying(string name)
    {
        return CurrentAnimation != null && CurrentAnimation.Name == name;
    }

    public AnimationInfo GetAnimationInfo(string name)
    {
        if (!_animationIndexDictionary.ContainsKey(name))
        {
            return null;
        }
        return AnimationInfos[_animationIndexDictionary[name]];
    }

    IEnumerator PlayAnimation(AnimationInfo animation)
    {
        // Reads as Loop || (CurrentAnimation != null && not ended): a looping run never exits on
        // its own, while a one-shot run stops after its end frame.
        while (Loop || CurrentAnimation != null && !CurrentAnimation.IsAnimationEnd())
        {
            CurrentAnimation.AddTime(Time.deltaTime, Loop);
            UpdateSprite();

            // Advances once per frame, after rendering.
            yield return new WaitForEndOfFrame();
        }

        // Clearing it makes IsPlaying false and lets Play start the same name again.
        CurrentAnimation = null;
    }

    public void FlipTo(float dir)
    {
        if (dir < 0)
        {
            // Mirrors by setting the whole local scale to ±1, which replaces any other scale on
            // this transform.
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    public void FlipTo(Vector3 position)
    {
        // Faces toward the target's world x: left when it lies to the left, right otherwise,
        // including when it is straight above or below.
        if (position.x - transform.position.x < 0f)
        {
            transform.localScale = new Vector3(-1f, 1f, 1f);
        }
        else
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    void Awake()
    {
        // Awake runs before OnEnable, so these positions are recorded before the first
        // AssignSprite reapplies them.
        HeadOrgPosition = (HeadSprite != null) ? HeadSprite.rectTransform.anchoredPosition : Vector2.zero;
        BodyOrgPosition = (BodySprite != null) ? BodySprite.rectTransform.anchoredPosition : Vector2.zero;
        AccessoryOrgPosition = (AccessorySprite != null) ? AccessorySprite.rectTransform.anchoredPosition : Vector2.zero;
        BgOrgPosition = (BgSprite != null) ? BgSprite.rectTransform.anchoredPosition : Vector2.zero;
    }

    protected void AssignSprite(Image img, Sprite sprite, Vector2 orgPosition)
    {
        // A missing Image or sprite leaves the layer unchanged.
        if (img == null || sprite == null) { return; }

        img.sprite = sprite;
        Bounds offsetBounds = sprite.bounds;

        // Gives the 0–1 position of the sprite's own pivot inside its bounds: center x 0.5 and
        // extents x 1 give (-0.5 / 1) / 2 + 0.5 = 0.25.
        float x = (-offsetBounds.center.x / offsetBounds.extents.x) / 2.0f + 0.5f;
        float y = (-offsetBounds.center.y / offsetBounds.extents.y) / 2.0f + 0.5f;

        // Native size is set before the pivot, and reapplying the cached position puts the
        // sprite's own pivot at the layer's original spot whatever sprite is shown.
        img.SetNativeSize();
        img.rectTransform.pivot = new Vector2(x, y);
        img.rectTransform.anchoredPosition = orgPosition;
    }
}
