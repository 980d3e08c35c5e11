/*
 * Pulses the object's scale from 1 up to _scaleSize and back, each half taking _scalePeriod
 * seconds, looping while the object is enabled. OnEnable builds a DOTween sequence only when none
 * exists and OnDisable kills it, so each enable restarts the pulse from scale 1.
 */
using UnityEngine;
using DG.Tweening;

public class ScaleObject : MonoBehaviour
{
    public float _scalePeriod = 0.2f;
    public float _scaleSize = 1.1f;

    Sequence _sequence = null;
    private Transform _transform;
    private Vector2 _originalPosition;

    public void Awake()
    {
        _transform = transform;
    }

    public void OnEnable()
    {
        if (_sequence == null)
        {
            _transform.localScale = Vector3.one;
            _sequence = DOTween.Sequence();

            _sequence.Append(_transform.DOScale(Vector3.one * _scaleSize, _scalePeriod).SetEase(Ease.Linear));
            _sequence.Append(_transform.DOScale(Vector3.one, _scalePeriod).SetEase(Ease.Linear));
            // A loop count of -1 repeats without end.
            _sequence.SetLoops(-1);
            _sequence.Play();
        }
    }

    public void OnDisable()
    {
        if (_sequence != null)
        {
            // Kill(false) stops without jumping to the end, leaving the scale mid-pulse; nulling
            // lets the next OnEnable build a new sequence.
            _sequence.Kill(false);
            _sequence = null;
        }
    }
}
