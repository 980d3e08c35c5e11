/*
 * Holds a DOTween sequence handed in by other code so ClearSequence can later kill it without
 * completing it.
 */
using UnityEngine;
using DG.Tweening;

public class SequenceObject : MonoBehaviour
{
    Sequence _sequence = null;

    public void AssignSequence(Sequence sequence)
    {
        _sequence = sequence;
    }

    public void ClearSequence()
    {
        if (_sequence != null)
        {
            _sequence.Kill(false);
            _sequence = null;
        }
    }
}
