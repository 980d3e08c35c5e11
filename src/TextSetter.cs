/*
 * A component that holds one UI Text reference and does nothing else.
 */
using UnityEngine.UI;
using UnityEngine;
using IXNETEC.Business;
using IXNETEC.Views;
using DG.Tweening;
public class TextSetter : MonoBehaviour
{
    public Text TranslateText;
}
