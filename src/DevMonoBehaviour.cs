/*
 * Components register with DevManager while enabled and unregister when disabled; if no DevManager
 * is found, the call is skipped and not retried.
 */
using UnityEngine;

public class DevMonoBehaviour : MonoBehaviour
{
    public virtual void OnEnable()
    {
        Register();
    }

    public virtual void OnDisable()
    {
        UnRegister();
    }

    public void Register()
    {
        if (DevManager.Instance != null) DevManager.Instance.Register(this);
    }

    public void UnRegister()
    {
        if (DevManager.Instance != null) DevManager.Instance.UnRegister(this);
    }

    [DevGUICallBack("", 0.0f, 0.0f, 0.0f, 0.0f, false)]
    public virtual void HandleDebugGUI() { }
}
