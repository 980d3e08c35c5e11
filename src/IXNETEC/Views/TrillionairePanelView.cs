/*
 * Plays the reveal of a celebration panel: the container pops in, the sprite scales up, then the
 * glow fades in, the two image animators start, and finally the confirm button appears; clicking
 * it closes the panel.
 */
using Melsatra;
using System.Linq.Expressions;
using UnityEngine;
using IXNETEC.Business;
using DG.Tweening;
using UnityEngine.UI;
using IXNETEC.Managers;

namespace IXNETEC.Views
{
    public class TrillionairePanelView : BasePanelView
    {
        public GameObject Container;

        public GameObject TrillionSprite;

        public ImageAnimator MaleAnimator;
        public ImageAnimator FemaleAnimator;

        public Image Glow;

        public Button ConfirmButton;

        /// <summary>
        /// The sequence lasts 0.1 + 0.3 + 0.3 + 0.2 + 0.3 = 1.2 seconds. Its final callback then
        /// schedules the animators 1.3 seconds and the button 3.3 seconds later, about 2.5 and 4.5
        /// seconds after Init.
        /// </summary>
        public void Init()
        {
            Glow.canvasRenderer.SetAlpha(0.01f);
            ConfirmButton.gameObject.SetActive(false);

            Container.transform.localScale = Vector3.one * 0.05f;
            TrillionSprite.transform.localScale = Vector3.one * 0.8f;

            Sequence s = DOTween.Sequence();
            s.AppendInterval(0.1f);
            // The container overshoots up to 0.8, then settles at full size.
            s.Append(Container.transform.DOScale(0.8f, 0.3f).SetEase(Ease.OutBack, 5));
            s.Append(Container.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack, 2));
            s.AppendInterval(0.2f);
            s.Append(TrillionSprite.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack, 12));
            s.AppendCallback(delegate ()
            {
                Glow.CrossFadeAlpha(1.0f, 0.6f, true);
                Invoke("EnableAnimator", 1.3f);
                Invoke("ShowConfirmButton", 3.3f);
            });
            s.Play();

            UpdateTranslateText();
        }

        public void EnableAnimator()
        {
            MaleAnimator.enabled = true;
            FemaleAnimator.enabled = true;
        }

        public void ShowConfirmButton()
        {
            ConfirmButton.gameObject.SetActive(true);
        }

        public void Update()
        {
            // Turns the glow one degree per frame, so its spin speed follows the frame rate.
            Glow.transform.localEulerAngles = new Vector3(0, 0, Glow.transform.localEulerAngles.z - 1);
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close(true);
        }
    }
}
