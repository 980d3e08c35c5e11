using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Debug helper: holding M and pressing C deletes every PlayerPrefs key.
/// </summary>
public class ZTest : MonoBehaviour
{
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
        // GetKeyDown fires once per press of C, so holding M alone never triggers the reset.
        if (Input.GetKey(KeyCode.M) && Input.GetKeyDown(KeyCode.C))
        {
            Debug.Log("手动清除数据");
            // This also clears the achievement:* flags, so the first-collect SDK event is sent
            // again.
            PlayerPrefs.DeleteAll();
        }
	}

}
