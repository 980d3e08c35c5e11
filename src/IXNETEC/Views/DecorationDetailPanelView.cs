/*
 * Pops up the details of one decoration: its sprite sized through GetSpriteResize with 50 by 50,
 * its translated name, description and type title. The background is red when opened from the
 * event store and grey otherwise. The confirm button plays the click sound and closes the panel,
 * and Update spins the rotating background half a degree each frame.
 */
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using IXNETEC.Business;

namespace IXNETEC.Views
{
    public class DecorationDetailPanelView : BasePanelView
    {
        public Text TitleText;
        public Text NameText;
        public Text DescriptionText;
        public Image DecorationImage;
        public Image RotateBg;
        public Image ImageRedBg;
        public Image ImageGreyBg;
        public Decoration Decoration { get; set; }

        public void Init(Decoration decoration, bool isInEventStore = true)
        {
            this.Decoration = decoration;
			
            DecorationImage.sprite = ViewManager.GetDecorationSprite(decoration);
            DecorationImage.GetComponent<RectTransform>().SetSize(Converters.GetSpriteResize(DecorationImage.sprite, 50, 50));
            this.NameText.text = UserService.GetTranslatedNewMessage(decoration.Name);
            this.DescriptionText.text = UserService.GetDecorationDescription(decoration);
            // The title reads its type key from the Decoration property assigned at the start of
            // Init.
            this.TitleText.text = UserService.GetTranslatedNewMessage(Decoration.DecorationTypeKey);
            this.UpdateTranslateText();
            // isInEventStore defaults to true, so callers that omit it get the red background.
            ImageRedBg.gameObject.SetActive(isInEventStore);
            ImageGreyBg.gameObject.SetActive(!isInEventStore);
        }
		
        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }
		
        public override void Close(bool transition = true)
        {
            base.Close(transition);
        }

        public void Update()
        {
            // Each frame adds half a degree, so the spin speed follows the frame rate.
            RotateBg.transform.localEulerAngles = new Vector3(0, 0, RotateBg.transform.localEulerAngles.z + 0.5f);
        }
    }
}
