using DG.Tweening;
using UnityEngine;

/// <summary>
/// Helper class for gently oscillating UI elements, e.g. to call attention to them
/// </summary>
public class ShakeObject : MonoBehaviour {
    /// <summary>
    /// Length of a single left-right oscillation in seconds
    /// </summary>
    public float _shakePeriod = 0.2f;

    /// <summary>
    /// The maximum rotation in degrees
    /// </summary>
    public float _shakeAmplitude = 10;

    /// <summary>
    /// [UNUSED] Range for random jitter of the movements
    /// </summary>
    public float _randomRange = 0.2f;

    /// <summary>
    /// Time delay between oscillations in sets
    /// </summary>
    public float _delay = 1.5f;

    private Sequence _sequence;
    private RectTransform _rect;
    private Vector2 _originalPosition;

    public void Awake() {
        _rect = GetComponent<RectTransform>();
        // The resting position is captured once so every re-enable restarts from the same place.
        _originalPosition = _rect.anchoredPosition;
    }


    public void OnEnable() {
        if (_sequence == null) {
            _rect.anchoredPosition = _originalPosition;
            // Each swing is split into four quarter-period tweens. With 0.2 s each tween lasts
            // 0.05 s, so one set of eight tweens gives two full oscillations in 0.4 s, followed by
            // the delay.
            var period = _shakePeriod / 4;
            _sequence = DOTween.Sequence();
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, -_shakeAmplitude), period).SetEase(Ease.OutCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, 0), period).SetEase(Ease.InCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, _shakeAmplitude), period).SetEase(Ease.OutCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, 0), period).SetEase(Ease.InCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, -_shakeAmplitude), period).SetEase(Ease.OutCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, 0), period).SetEase(Ease.InCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, _shakeAmplitude), period).SetEase(Ease.OutCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, 0), period).SetEase(Ease.InCirc));
            _sequence.AppendInterval(_delay);
            // A loop count of -1 repeats forever, so the sequence runs until OnDisable kills it.
            _sequence.SetLoops(-1);
            _sequence.Play();
        }
    }

    public void OnDisable() {
        if (_sequence != null) {
            _sequence.Kill();
            // Clearing the reference lets the next OnEnable build a fresh sequence.
            _sequence = null;
        }
    }
}
