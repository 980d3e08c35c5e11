/*
 * Plays a celebration panel for a reached target value, then pops a key effect when it is
 * confirmed. Init picks a billion or trillion label and a 1, 100 or 500 badge from the target. It
 * then runs a DOTween scale sequence that ends by fading in the glow and scheduling EnableAnimator
 * and ShowConfirmButton by name. Update spins the glow while the panel is alive.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class EarnKeyPanelView : BasePanelView
    {
        public GameObject Container;
        public GameObject RewardContainer;
        public Image ImageCongraulationBillionText;
        public Image ImageCongraulationTrillionText;
        public Image ImageCongraulation1;
        public Image ImageCongraulation100;
        public Image ImageCongraulation500;
        public ImageAnimator MaleAnimator;
        public ImageAnimator FemaleAnimator;
        public Image Glow;
        public Button ConfirmButton;

        private Action _cb;

        public void Init(long meetedTarget, Action cb)
        {
            _cb = cb;

            // The panel starts tiny, with the glow nearly transparent and the confirm button
            // hidden. The sequence below brings each part in.
            Glow.canvasRenderer.SetAlpha(0.01f);
            ConfirmButton.gameObject.SetActive(false);

            Container.transform.localScale = Vector3.one * 0.05f;
            RewardContainer.transform.localScale = Vector3.one * 0.8f;

            // handling congraulation text type based on target
            ImageCongraulationBillionText.gameObject.SetActive(false);
            ImageCongraulationTrillionText.gameObject.SetActive(false);
            ImageCongraulation1.gameObject.SetActive(false);
            ImageCongraulation100.gameObject.SetActive(false);
            ImageCongraulation500.gameObject.SetActive(false);

            // Values of 10^12 and up use the trillion label. The badge comes from the whole number
            // of trillions, or of billions below that. For example, 3e12 gives 3 trillions and the
            // 1 badge, while 250e9 gives 250 billions and the 100 badge.
            if (meetedTarget >= 1000000000000)
            {
                ImageCongraulationTrillionText.gameObject.SetActive(true);

                long targetQuotientText = meetedTarget / 1000000000000;
                if (targetQuotientText >= 500)
                {
                    ImageCongraulation500.gameObject.SetActive(true);
                }
                else if (targetQuotientText >= 100)
                {
                    ImageCongraulation100.gameObject.SetActive(true);
                }
                else
                {
                    ImageCongraulation1.gameObject.SetActive(true);
                }
            }
            else
            {
                ImageCongraulationBillionText.gameObject.SetActive(true);

                // Below one billion the quotient is 0, so the billion label shows with the 1
                // badge.
                long targetQuotientText = meetedTarget / 1000000000;
                if (targetQuotientText >= 500)
                {
                    ImageCongraulation500.gameObject.SetActive(true);
                }
                else if (targetQuotientText >= 100)
                {
                    ImageCongraulation100.gameObject.SetActive(true);
                }
                else
                {
                    ImageCongraulation1.gameObject.SetActive(true);
                }
            }

            // The scale steps take 0.1 + 0.3 + 0.3 + 0.2 + 0.3 = 1.2 seconds before the callback
            // runs.
            Sequence animationSeq = DOTween.Sequence();
            animationSeq.AppendInterval(0.1f);
            animationSeq.Append(Container.transform.DOScale(0.8f, 0.3f).SetEase(Ease.OutBack, 5));
            animationSeq.Append(Container.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack, 2));
            animationSeq.AppendInterval(0.2f);
            animationSeq.Append(RewardContainer.transform.DOScale(1, 0.3f).SetEase(Ease.OutBack, 12));
            animationSeq.AppendCallback(() =>
            {
                Glow.CrossFadeAlpha(1, 0.6f, true);
                // Invoke finds these methods by their string names, so renaming either method
                // stops it from being called. The button appears 3.3 seconds after the callback,
                // about 4.5 seconds after Init.
                Invoke("EnableAnimator", 1.3f);
                Invoke("ShowConfirmButton", 3.3f);
            });
            animationSeq.Play();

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
            // Turns the glow one degree per frame, so its speed depends on the frame rate.
            Glow.transform.localEulerAngles = new Vector3(0, 0, Glow.transform.localEulerAngles.z - 1);
        }

        /// <summary>
        /// Unlike the currency panel, this runs the callback before Close.
        /// </summary>
        public void OnConfirmButtonClick()
        {
            EffectManager.PopKeyEffect(ConfirmButton.transform.position);
            SoundManager.PlayButtonGeneral();

            if (_cb != null)
            {
                _cb.Invoke();
            }

            Close();
        }
    }
}
