/*
 * Sets the attached Text to a fixed support phone line when the first SDK string for ADsID.kefu is
 * "2" or "3", and to a space otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class kefu : MonoBehaviour
{
    private Text _text ;
    private void Awake()
    {
        _text = this.GetComponent<Text>();

    }
    private void Start()
    {
        var state = UnityCallSDK.U3dCallSDKReturnString(ADsID.kefu)[0];
        Debug.Log("state:" + state);
        if (state == "2" || state == "3")
        {
            _text.text = "客服电话：4000000000";
        }
        else
        {
            _text.text = " ";
        }

    }
}
