/*
 * Logs the app's persistent data path, together with a hint about SQLite errors, as warnings when
 * the object wakes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tips : MonoBehaviour {

	void Awake()
    {
        Debug.LogWarning(Application.persistentDataPath);
        Debug.LogWarning("If you encounter SQLiteException, please check the documentation");
    }
}
