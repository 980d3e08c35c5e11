using UnityEngine;

/// <summary>
/// Hides and locks the mouse cursor while the dev camera takes control, and gives it back after.
/// </summary>
public class CursorLock : MonoBehaviour
{
	public void SetHidden( bool hidden )
	{
		Cursor.lockState= hidden ? CursorLockMode.Locked : CursorLockMode.None;
		Cursor.visible= !hidden;
	}
}
