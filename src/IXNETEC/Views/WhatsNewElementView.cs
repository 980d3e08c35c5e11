/*
 * A single What's New entry that fills its title, tagline and description from translation keys,
 * and hides itself when its platform is neither All nor Android.
 */
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class WhatsNewElementView : BaseView
    {
        public enum PlatformEnum
        {
            All = 0,
            Android = 1,
            Ios = 2
        }

        public Text TitleText;
        public Text TaglineText;
        public Text DescriptionText;

        public string TitleTranslationText;
        public string TaglineTranslationText;
        public string DescriptionTranslationText;
        public PlatformEnum Platform;

        public virtual void Init()
        {
            UpdateTranslateFontSize();
            TitleText.text = UserService.GetTranslatedNewMessage(TitleTranslationText);
            TaglineText.text = UserService.GetTranslatedNewMessage(TaglineTranslationText);
            // Only the description expands [NEW_LINE] tokens into line breaks.
            DescriptionText.text = UserService.GetTranslatedNewMessage(DescriptionTranslationText).Replace("[NEW_LINE]", "\n");

            // Entries marked Ios are deactivated, so only All and Android entries stay visible.
            if (Platform != PlatformEnum.All && Platform != PlatformEnum.Android)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
