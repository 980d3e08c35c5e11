/*
 * Fades TestingImage to black over three seconds with a DOTween sequence and logs a message when
 * the fade completes.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;

public class Testing : MonoBehaviour {

    public Image TestingImage;
    void Start()
    {
        Debug.Log("fuck you testing scene");

        Sequence seq = DOTween.Sequence();
        seq.Append(TestingImage.DOColor(Color.black, 3));
        seq.OnComplete(() => {
            Debug.Log("fuck you testing scene finish");
        });
        seq.Play();
    }

}
