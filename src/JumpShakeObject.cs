/*
 * Rocks a UI element back and forth around its z axis on an endless DOTween loop while the object
 * is enabled, pausing between bursts. Awake records the anchored position, OnEnable puts it back
 * and builds the sequence, and OnDisable kills the sequence so the next enable builds a fresh one.
 */
using UnityEngine;
using DG.Tweening;

public class JumpShakeObject : MonoBehaviour
{
    [SerializeField]
    public float _shakePeriod = 0.2f;
    [SerializeField]
    public float _shakeAmplitude = 10;
    [SerializeField]
    public float _randomRange = 0.2f;
    [SerializeField]
    public float _delay = 1.5f;

    /// <summary>
    /// Non-null only while a loop exists; the null check in OnEnable keeps a second enable from
    /// stacking another sequence on the same transform.
    /// </summary>
    private Sequence _sequence;
    private RectTransform _rect;
    private Vector2 _originalPosition;
    
    public void Awake()
    {
        _rect = GetComponent<RectTransform>();
        _originalPosition = _rect.anchoredPosition;
    }

    public void OnEnable()
    {
        if(_sequence == null)
        {
            _rect.anchoredPosition = _originalPosition;
            // Each swing out or back takes a quarter period. With 0.2, each of the eight tweens
            // lasts 0.05s, so the two full swings take 0.4s, and the 1.5s delay makes each loop
            // 1.9s.
            float timePart = _shakePeriod / 4;

            _sequence = DOTween.Sequence();

            _sequence.Append(_rect.DORotate(new Vector3(0, 0, -_shakeAmplitude), timePart).SetEase(Ease.OutCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, 0), timePart).SetEase(Ease.InCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, _shakeAmplitude), timePart).SetEase(Ease.OutCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, 0), timePart).SetEase(Ease.InCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, -_shakeAmplitude), timePart).SetEase(Ease.OutCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, 0), timePart).SetEase(Ease.InCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, _shakeAmplitude), timePart).SetEase(Ease.OutCirc));
            _sequence.Append(_rect.DORotate(new Vector3(0, 0, 0), timePart).SetEase(Ease.InCirc));

            _sequence.AppendInterval(_delay);

            // -1 repeats forever; only the Kill in OnDisable ends it.
            _sequence.SetLoops(-1);

            _sequence.Play();
        }
    }

    public void OnDisable()
    {
        if(_sequence != null)
        {
            _sequence.Kill();
            _sequence = null;
        }
    }
}
