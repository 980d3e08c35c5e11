/*
 * Runs a two-stage box-opening panel with DOTween. First comes a looping idle stage that wobbles
 * the box and pulses a tap prompt. After a tap comes a one-shot stage that lifts the lid, fades in
 * a glow and a white flash, and scatters stars. DoAnimation is the only switch between stages: it
 * runs the leave routine of the current stage before the play routine of the new one, and each
 * stage keeps its own sequence field, which is killed on leaving. When the open stage finishes,
 * the panel switches to None and hides itself.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class EventStoreTapAnimationPanel : MonoBehaviour
{
    /// <summary>
    /// Per-star inspector setup: each star flies from StartPosition to EndPosition during the open
    /// stage and is put back at StartPosition when that stage is left.
    /// </summary>
    [Serializable]
    public class Star
    {
        public Image ImageStar;
        public Vector2 StartPosition;
        public Vector2 EndPosition;
    }
    private enum AnimationIndex
    {
        None,
        PlayWaitForTap,
        PlayOpenBoxAnimation,
    }
    public Image ImageBg1;
    public Image ImageBg2;
    public Image ImageBox;
    public Image ImageBoxCover;
    public Image ImageTap;
    public Image ImageRewardGlow;
    public Image ImageWhite;
    public Star[] StarList;
    public Button BtnTap;
    /// <summary>
    /// The stage now running; it starts as None, which has neither a leave nor a play routine.
    /// </summary>
    private AnimationIndex _currentAnimation;
    private Sequence _playWaitForTapSeq;
    private Sequence _openBoxAnimationSeq;

    /// <summary>
    /// Puts the box back at rest and hides the tap prompt; Start calls this before StartAnimation.
    /// </summary>
    public void Init()
    {
        ResetBoxPosition();
        ImageTap.gameObject.SetActive(false);
    }

    public void StartAnimation()
    {
        gameObject.SetActive(true);
        foreach(var star in StarList)
        {
            star.ImageStar.gameObject.SetActive(false);
        }
        ImageWhite.gameObject.SetActive(false);
        ImageRewardGlow.gameObject.SetActive(false);
        BtnTap.gameObject.SetActive(true);
        SetBgFlash();
        // Entering the wait stage also runs the leave routine of whatever stage was still current.
        DoAnimation(AnimationIndex.PlayWaitForTap);
    }

    private void SetBgFlash()
    {
        // Infinite yoyo fade of the second background between its current alpha and 0, every 0.5
        // s. This tween is kept in no field and neither leave routine stops it.
        ImageBg2.DOFade(0, 0.5f)
            .SetLoops(-1, LoopType.Yoyo);
    }

    private void ResetBoxPosition()
    {
        // Rest pose of the box; the wobble poses (-8,-20) and (8,-20) and the open bump (0,-20)
        // are all offsets from this.
        ImageBox.rectTransform.anchoredPosition = new Vector2(0, -25);
        ImageBox.rectTransform.localRotation = Quaternion.identity;
    }

    private void DoAnimation(AnimationIndex index)
    {
        // The old stage is left first, so its sequence is killed and its objects are reset before
        // the new stage builds anything. Entering the same stage again still runs its leave
        // routine.
        switch(_currentAnimation)
        {
            case AnimationIndex.PlayWaitForTap:
                LeaveWaitForTapAnimtaion();
                break;
            case AnimationIndex.PlayOpenBoxAnimation:
                LeaveOpenBoxAnimation();
                break;
        }
        _currentAnimation = index;
        switch(_currentAnimation)
        {
            case AnimationIndex.PlayWaitForTap:
                PlayWaitForTapAnimtaion();
                break;
            case AnimationIndex.PlayOpenBoxAnimation:
                PlayOpenBoxAnimation();
                break;
        }
    }

    private void PlayWaitForTapAnimtaion()
    {
        BtnTap.gameObject.SetActive(true);
        // A leftover sequence is killed before a new one is built, so two loops never drive the
        // box at once.
        if(_playWaitForTapSeq != null)
        {
            _playWaitForTapSeq.Kill();
            _playWaitForTapSeq = null;
        }
        _playWaitForTapSeq = DOTween.Sequence();
        // One cycle lasts 0.5 x 5 + 0.2 x 4 = 3.3 s: reset, tilt left, reset, tilt right, reset,
        // show the prompt, then pulse it to 1.1 and back twice.
        _playWaitForTapSeq.AppendCallback(() =>
        {
            ImageTap.gameObject.SetActive(false);
            ImageTap.rectTransform.localScale = Vector3.one;
            ResetBoxPosition();
        });
        _playWaitForTapSeq.AppendInterval(0.5f);
        _playWaitForTapSeq.AppendCallback(() =>
        {
            ImageBox.rectTransform.anchoredPosition = new Vector2(-8, -20);
            ImageBox.rectTransform.localRotation = Quaternion.Euler(0, 0, 8);
        });
        _playWaitForTapSeq.AppendInterval(0.5f);
        _playWaitForTapSeq.AppendCallback(() => 
        {
            ResetBoxPosition();
        });
        _playWaitForTapSeq.AppendInterval(0.5f);
        _playWaitForTapSeq.AppendCallback(() => 
        {
            ImageBox.rectTransform.anchoredPosition = new Vector2(8, -20);
            ImageBox.rectTransform.localRotation = Quaternion.Euler(0, 0, -8);
        });
        _playWaitForTapSeq.AppendInterval(0.5f);
        _playWaitForTapSeq.AppendCallback(() => 
        {
            ResetBoxPosition();
        });
        _playWaitForTapSeq.AppendInterval(0.5f);
        _playWaitForTapSeq.AppendCallback(() => 
        {
            ImageTap.gameObject.SetActive(true);
        });
        _playWaitForTapSeq.AppendInterval(0.2f);
        _playWaitForTapSeq.AppendCallback(() => 
        {
            ImageTap.rectTransform.localScale = new Vector3(1.1f, 1.1f, 1);
        });
        _playWaitForTapSeq.AppendInterval(0.2f);
        _playWaitForTapSeq.AppendCallback(() => 
        {
            ImageTap.rectTransform.localScale = Vector3.one;
        });
        _playWaitForTapSeq.AppendInterval(0.2f);
        _playWaitForTapSeq.AppendCallback(() => 
        {
            ImageTap.rectTransform.localScale = new Vector3(1.1f, 1.1f, 1);
        });
        _playWaitForTapSeq.AppendInterval(0.2f);
        _playWaitForTapSeq.AppendCallback(() => 
        {
            ImageTap.rectTransform.localScale = Vector3.one;
        });
        // -1 repeats forever. The first callback of each cycle hides the prompt again, so it is
        // visible only from 2.5 s to 3.3 s of each cycle.
        _playWaitForTapSeq.SetLoops(-1);
    }

    private void LeaveWaitForTapAnimtaion()
    {
        if(_playWaitForTapSeq != null)
        {
            _playWaitForTapSeq.Kill();
            _playWaitForTapSeq = null;
        }
        ImageTap.gameObject.SetActive(false);
        ImageTap.rectTransform.localScale = Vector3.one;
        ResetBoxPosition();
        // The button is hidden once waiting ends; OnBtnTapClick also ignores taps outside this
        // stage.
        BtnTap.gameObject.SetActive(false);
    }

    private void PlayOpenBoxAnimation()
    {
        ResetBoxPosition();
        if(_openBoxAnimationSeq != null)
        {
            _openBoxAnimationSeq.Kill();
            _openBoxAnimationSeq = null;
        }
        // Stars, white flash and glow all start at alpha 0, so every effect fades in from nothing.
        foreach(var star in StarList)
        {
            star.ImageStar.gameObject.SetActive(true);
            star.ImageStar.color = new Color(1, 1, 1, 0);
            star.ImageStar.rectTransform.anchoredPosition = star.StartPosition;
        }
        ImageWhite.gameObject.SetActive(true);
        ImageRewardGlow.gameObject.SetActive(true);
        ImageWhite.color = new Color(1, 1, 1, 0);
        ImageRewardGlow.color = new Color(1, 1, 1, 0);
        _openBoxAnimationSeq = DOTween.Sequence();
        // The box is bumped to (0,-20) at 0.2 s, and seqBox starts at 0.3 s.
        _openBoxAnimationSeq.AppendInterval(0.2f);
        _openBoxAnimationSeq.AppendCallback(() =>
        {
            ImageBox.rectTransform.anchoredPosition = new Vector2(0, -20);
        });
        _openBoxAnimationSeq.AppendInterval(0.1f);
        var seqBox = DOTween.Sequence();
        var seqBoxCover = DOTween.Sequence();
        // The lid moves to (22,68) and turns to -15 degrees together over 0.5 s, and is then
        // hidden.
        seqBoxCover.Insert(0, ImageBoxCover.rectTransform.DOAnchorPos(new Vector2(22, 68), 0.5f))
            .Insert(0, ImageBoxCover.rectTransform.DOLocalRotate(new Vector3(0, 0, -15), 0.5f))
            .AppendCallback(() =>
            {
                ImageBoxCover.gameObject.SetActive(false);
            });
        seqBox.Insert(0, seqBoxCover);
        // Times are relative to seqBox. The glow fades to 0.6 from 0.4 to 0.8 s and turns 40
        // degrees from 0.4 to 1.4 s; the white flash fills from 1.0 to 1.5 s.
        seqBox.Insert(0.4f, ImageRewardGlow.DOFade(0.6f, 0.4f));
        seqBox.Insert(0.4f, ImageRewardGlow.rectTransform.DOLocalRotate(new Vector3(0, 0, ImageRewardGlow.rectTransform.localEulerAngles.z + 40f), 1));
        seqBox.Insert(1f, ImageWhite.DOFade(1f, 0.5f));
        // Stars are staggered 0.1 s apart; with three stars they start at 0.3, 0.4 and 0.5 s. Each
        // fades in for 0.2 s, moves and turns for 0.6 s, and fades out from 0.4 s.
        var interval = 0.3f;
        foreach(var star in StarList)
        {
            var starSeq = DOTween.Sequence();
            starSeq.Insert(0, star.ImageStar.DOFade(1, 0.2f));
            starSeq.Insert(0, star.ImageStar.rectTransform.DOAnchorPos(star.EndPosition, 0.6f));
            // The rotation target is the star's current z angle minus 40, read when the sequence
            // is built.
            starSeq.Insert(0, star.ImageStar.rectTransform.DOLocalRotate(new Vector3(0, 0, star.ImageStar.rectTransform.localEulerAngles.z - 40), 0.6f));
            starSeq.Insert(0.4f, star.ImageStar.DOFade(0, 0.2f));
            seqBox.Insert(interval, starSeq);
            interval += 0.1f;
        }
        _openBoxAnimationSeq.Append(seqBox);
        // DoAnimation(None) runs LeaveOpenBoxAnimation, which resets the lid, stars and layers
        // before the panel is hidden, so a later StartAnimation begins from the rest state.
        _openBoxAnimationSeq.OnComplete(() =>
        {
            DoAnimation(AnimationIndex.None);
            gameObject.SetActive(false);
        });
    }

    private void LeaveOpenBoxAnimation()
    {
        if(_openBoxAnimationSeq != null)
        {
            _openBoxAnimationSeq.Kill();
            _openBoxAnimationSeq = null;
        }
        ImageBoxCover.gameObject.SetActive(true);
        // Lid rest pose, which the open stage animates away from.
        ImageBoxCover.rectTransform.anchoredPosition = new Vector2(0, 22);
        ImageBoxCover.rectTransform.localRotation = Quaternion.identity;
        foreach(var star in StarList)
        {
            star.ImageStar.gameObject.SetActive(false);
            star.ImageStar.color = new Color(1, 1, 1, 0);
            star.ImageStar.rectTransform.anchoredPosition = star.StartPosition;
        }
        ImageWhite.gameObject.SetActive(false);
        ImageRewardGlow.gameObject.SetActive(false);
    }

    void Start()
    {
        Init();
        StartAnimation();
    }

    /// <summary>
    /// Taps count only while waiting, so repeated taps during the open stage do nothing.
    /// </summary>
    public void OnBtnTapClick()
    {
        if(_currentAnimation == AnimationIndex.PlayWaitForTap)
        {
            DoAnimation(AnimationIndex.PlayOpenBoxAnimation);
        }
    }
}
