using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message over the game for two seconds. The manager is made on first use and kept
/// across scene loads.
/// </summary>
public class DialogMgr : MonoBehaviour
{
    private const float ShowSeconds = 2f;

    private static DialogMgr _instance;
    private Text _text;

    public static DialogMgr _Instance
    {
        get
        {
            if (_instance == null)
            {
                var go = new GameObject("DialogMgr");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<DialogMgr>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        var textObject = new GameObject("Message");
        textObject.transform.SetParent(transform, false);
        _text = textObject.AddComponent<Text>();
        textObject.SetActive(false);
    }

    public void ShowDialog(string message)
    {
        _text.text = message;
        _text.gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(Hide());
    }

    private IEnumerator Hide()
    {
        yield return new WaitForSecondsRealtime(ShowSeconds);
        _text.gameObject.SetActive(false);
    }
}
