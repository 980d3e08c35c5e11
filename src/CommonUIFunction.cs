/*
 * Static UI helpers: a shared green colour, centring of trader head and body images on their
 * sprite pivots, a streaming-assets path builder, and a mailto link for support feedback.
 */
using System;
using Melsatra;
using UnityEngine;
using UnityEngine.UI;

public class CommonUIFunction {

    /// <summary>
    /// RGB 11, 169, 11 on a 0–255 scale.
    /// </summary>
    public static Color ColorGreen = new Color(11.0f/255.0f,169.0f/255.0f,11.0f/255.0f);

    /// <summary>
    /// After native sizing, shifts the image so the sprite's pivot lands at the rect centre, then
    /// moves it 8 units up plus offsetY. Width 40 with pivot x 10 gives x offset 10. Null images or
    /// sprites are skipped.
    /// </summary>
    public static void AdjustTraderHeadImage(Image traderHead,float offsetY = 0.0f)
    {
        if (traderHead != null && traderHead.sprite != null)
        {
            traderHead.SetNativeSize();
            traderHead.rectTransform.anchoredPosition =
            new Vector2((traderHead.sprite.textureRect.width / 2 -
                        traderHead.sprite.pivot.x),
                    (traderHead.sprite.textureRect.height / 2 - traderHead.sprite.pivot.y) + 8 + offsetY);
        }
    }

    /// <summary>
    /// Same centring as the head, but 4 units down.
    /// </summary>
    public static void AdjustTraderBodyImage(Image traderBody,float offsetY = 0.0f)
    {
        if (traderBody != null && traderBody.sprite != null)
        {
            traderBody.SetNativeSize();
            traderBody.rectTransform.anchoredPosition =
                      new Vector2((traderBody.sprite.textureRect.width / 2 - traderBody.sprite.pivot.x),
                                  (traderBody.sprite.textureRect.height / 2 - traderBody.sprite.pivot.y) - 4 + offsetY);
        }
    }

    public static string GetFilePath(string fileName)
    {
        return string.Format("{0}/{1}", Application.streamingAssetsPath, fileName);
    }
    /// <summary>
    /// The body carries UTC time, game name, version, device identifier, model and OS for the
    /// reply.
    /// </summary>
    public static string GetFeedbackText()
    {
        const string supportEmail = "support@gamestudio.example";
        const string subject = "Support%20For%20Tap%20Tap%20Trillionaire";
        String body = EscapeURL(
            "--------DO NOT DELETE!--------" + Environment.NewLine
            + " UTC Time:" + DateTime.UtcNow.ToUniversalTime() + Environment.NewLine
            + " Game:" + ApplicationDetails.CurrentDetails.SkinName + Environment.NewLine
            + " Version:" + ApplicationDetails.CurrentDetails.ApplicationVersion + Environment.NewLine
            + " Reference ID:" + SystemInfo.deviceUniqueIdentifier + Environment.NewLine
            + SystemInfo.deviceModel
            + " OS:" + SystemInfo.operatingSystem + Environment.NewLine
            + "--------DO NOT DELETE!--------" + Environment.NewLine
            + "Dear Melsatra, " + Environment.NewLine
        );
        return "mailto:" + supportEmail + "?subject=" + subject + "&body=" + body;
    }

    public static string EscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

}
