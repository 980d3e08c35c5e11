/*
 * What's New entry for an in-app-purchase event. It starts hidden, asks EventService for the
 * active events and, in the callback, shows itself only if at least one event is flagged Iap. The
 * lowest such event id picks the title and description translation keys and the banner sprite
 * loaded from Resources. The layout minimum height is set from the description's position and
 * size. The override does not call the base Init, so the base class's tagline text and font-size
 * update are not applied here.
 */
using UnityEngine;
using UnityEngine.UI;
using Melsatra.EventService;

namespace IXNETEC.Views
{
    public class WhatsNewEventElementView : WhatsNewElementView
    {
        public LayoutElement LayoutElement;
        public Image Image;

        public override void Init()
        {
            // Setting content visibility to false as default, if there is not active iap event we should disable this view
            gameObject.SetActive(false);
            EventService.Instance.GetActiveEventInfo(eventList =>
            {
                // Holds the lowest Iap event id found, with 0 meaning none; events 7 and 4 both
                // flagged Iap leave 4.
                var iapEventList = 0;

                if (eventList != null)
                {
                    foreach (var @event in eventList)
                    {
                        if (@event.Iap)
                        {
                            if (iapEventList == 0 || iapEventList > @event.EventId)
                            {
                                iapEventList = @event.EventId;
                            }
                        }
                    }
                }

                // An id of 0 or less counts as no event, so the element stays hidden.
                if (iapEventList > 0)
                {
                    // Translation keys are the base key with the id appended, as in
                    // UI_Whatsnew_EventTitle4.
                    TitleText.text = UserService.GetTranslatedNewMessage("UI_Whatsnew_EventTitle" + iapEventList);
                    DescriptionText.text =
                        UserService.GetTranslatedNewMessage("UI_Whatsnew_EventDescription" + iapEventList);

                    var imageName = string.Empty;

                    switch (iapEventList)
                    {
                        case 1:
                            imageName = "whatsnew_160714_3_notext";
                            break;
                        case 3:
                            imageName = "whatsnew_160809_1";
                            break;
                        case 4:
                            imageName = "whatsnew_160928_2";
                            break;
                        case 5:
                            imageName = "whatsnew_egyption";
                            break;
                        case 6:
                            imageName = "whatsnew_christmas";
                            break;
                        case 7:
                            imageName = "whatsnew_cny";
                            break;
                        case 8:
                            imageName = "whatsnew_valentines";
                            break;
                        case 9:
                            imageName = "whatsnew_sherlock_170223";
                            break;
                        case 10:
                            imageName = "whatsnew_170418_jungle";
                            break;
                        case 11:
                            imageName = "whatsnew_pirates_170622";
                            break;
                        case 12:
                            imageName = "whatsnew_arcade_1709";
                            break;
                        case 13:
                            imageName = "whatsnew_1710_halloween";
                            break;
                        case 14:
                            imageName = "whatsnew_1712_christmas";
                            break;
                        case 15:
                            imageName = "whatsnew_1802_cny";
                            break;
                        // Ids with no dedicated image, including 2 and anything above 15, use this
                        // fallback sprite.
                        default:
                            imageName = "whatsnew_160714_5";
                            break;
                    }

                    // Height spans from the element top to the description bottom plus 20 of
                    // padding: a description at y -150 with height 80 gives 250.
                    var height =
                        Mathf.Abs(DescriptionText.rectTransform.anchoredPosition.y) + DescriptionText.rectTransform.GetHeight() + 20f;
                    LayoutElement.minHeight = height;
                    Image.sprite = Resources.Load<Sprite>("Textures/WhatsNew/" + imageName);
                    // Shown only after the text, height and sprite are set.
                    gameObject.SetActive(true);
                }
            });
        }
    }
}
