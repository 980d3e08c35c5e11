/*
 * Plays a timed intro, then loads the scene at build index 1. Awake makes every Image under Image1
 * (including Image1 itself), plus Image2 and Image3, fully transparent. Start builds one DOTween
 * sequence: fade Image1's images in over 0.2s, hold 2s, fade them out in 0.1s, fade in one final
 * image over 0.2s, hold 2s, then load the scene.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Opening : MonoBehaviour
{
    public Image Image1;
    public Image Image2;
    public Image Image3;

    private void Awake()
    {
        var fades = Image1.GetComponentsInChildren<Image>();
        if (fades != null)
        {
            foreach (var fade in fades)
            {
                fade.color = new Color(fade.color.r, fade.color.g, fade.color.b, 0);
            }
        }

        Image2.color = new Color(1, 1, 1, 0);
        Image3.color = new Color(1, 1, 1, 0);
    }

    void Start()
    {
        var finalImage = Image2;
        // Tall screens narrower than 0.6 width-to-height show Image3. For example, 1080x1920 gives
        // 0.5625. Others, such as 1920x1080 at 1.78, show Image2.
        if (Screen.width / (float) Screen.height < 0.6f)
        {
            finalImage = Image3;
        }

        var sequence = DOTween.Sequence();

        var startSequence = DOTween.Sequence();
        var fades = Image1.GetComponentsInChildren<Image>();
        if (fades != null)
        {
            foreach (var fade in fades)
            {
                // Inserting every fade at time 0 runs them in parallel, so the whole group lasts
                // 0.2s.
                startSequence.Insert(0, fade.DOFade(1, 0.2f));
            }
        }

        sequence.Append(startSequence);
        sequence.AppendInterval(2);

        var endSequence = DOTween.Sequence();
        if (fades != null)
        {
            foreach (var fade in fades)
            {
                endSequence.Insert(0, fade.DOFade(0, 0.1f));
            }
        }
        sequence.Append(endSequence);
        sequence.Append(finalImage.DOFade(1, 0.2f));
        sequence.AppendInterval(2);

        sequence.OnComplete(()=>
        {
            Debug.Log("fuck you 1");
            UnityEngine.SceneManagement.SceneManager.LoadScene(1);
            Debug.Log("fuck you 2");
        });
    }
}
