/*
 * Gives lazy access to a single T: it finds an existing component in the scene, or creates a
 * GameObject holding one that survives scene loads.
 */
using UnityEngine;

public class Singleton<T> :MonoBehaviour where T : MonoBehaviour {
    static object _lock = new object();
    static bool applicationIsQuitting = false;
    private static T _instance;

    public static T Instance {
        get {
            if (applicationIsQuitting) {
                return null;
            }

            lock (_lock) {
                if (_instance == null) {
                    _instance = (T)FindObjectOfType(typeof(T));

                    // If several instances exist, the first one found is cached and returned, and
                    // no new object is created.
                    if (FindObjectsOfType(typeof(T)).Length > 1) {
                        return _instance;
                    }

                    if (_instance == null) {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) " + typeof(T).ToString();

                        DontDestroyOnLoad(singleton);
                    }
                }

                return _instance;
            }
        }
    }

    /// <summary>
    /// Destroying any instance sets the flag for this T, and from then on Instance returns null.
    /// </summary>
    public void OnDestroy () {
        applicationIsQuitting = true;
    }
}
