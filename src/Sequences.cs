using DG.Tweening;
using UnityEngine;

/// <summary>
/// Sample: move and rotate together for 1 s, then squash Y for 1 s. The X move spans the whole 2 s.
/// </summary>
public class Sequences : MonoBehaviour
{
    public Transform target;

    // Use this for initialization
    void Start()
    {
        // Create a sequence
        Sequence seq = DOTween.Sequence();


        seq.Append(target.DOMoveY(2, 1));
        seq.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        seq.Append(target.DOScaleY(0.2f, 1));
        // Insert a relative movement at time 0 that will last the whole sequence
        seq.Insert(0, target.DOMoveX(4, seq.Duration()).SetRelative());


        // Run the sequence four times, going back and forth
        seq.SetLoops(4, LoopType.Yoyo);
    }
}
