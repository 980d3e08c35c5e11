/*
 * Loops a UI element diagonally down-left by ShakeAmplitude and back, each leg lasting ShakePeriod
 * seconds with linear easing, for as long as the object is enabled.
 */
using DG.Tweening;

using Melsatra;

using UnityEngine;

public class TweenPositionObject : MonoBehaviour
{
public void Awake()
{
	_rect = GetComponent<RectTransform>();
	_originalPosition = _rect.anchoredPosition;
}

public void OnEnable()
{
	if (_sequence == null)
	{
		// Kill in OnDisable stops the tween wherever it is, so the rect is reset to its rest
		// position first.
		_rect.anchoredPosition = _originalPosition;
		
		_sequence = DOTween.Sequence();
		
		_sequence.Append(_rect.DOAnchorPos(new Vector2(_originalPosition.x - ShakeAmplitude, _originalPosition.y - ShakeAmplitude), ShakePeriod).SetEase(Ease.Linear));
		_sequence.Append(_rect.DOAnchorPos(new Vector2(_originalPosition.x, _originalPosition.y), ShakePeriod).SetEase(Ease.Linear));
		// A loop count of -1 repeats the sequence indefinitely.
		_sequence.SetLoops(-1);
		_sequence.Play();
	}
}

public void OnDisable()
{
	if (_sequence != null)
	{
		_sequence.Kill();
		_sequence = null;
	}
}


public float ShakePeriod = 0.2f;
public float ShakeAmplitude = 2.0f;
private DG.Tweening.Sequence _sequence;
private RectTransform _rect;
private Vector2 _originalPosition;
}
