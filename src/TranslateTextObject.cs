/*
 * Serializable pairs that link a UI Text to a string value or to an original font size.
 */
using UnityEngine;
using UnityEngine.UI;
[System.Serializable]

public class TranslateTextObject
{
    public Text TranslateText;
    public string TextValue;
}
[System.Serializable]
public class TranslationFontSize
{
    public Text TranslateText;
    public int OrgFontSize;
}
