/*
 * Tracks up to three presses in slots. It stops the Image taking raycasts once all slots are held
 * and calls the up and down callbacks. Update frees slots whose touches end.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TapButtonNew : MonoBehaviour
{
	private Image _selfImage;

	/// <summary>
	/// Slots hold 1 while pressed and -1 while free.
	/// </summary>
	int[] _touchIdArray;
	int PC_ACCEPT_FINGER = 0;

	int _touchId = -1;

	void Start()
	{
		_selfImage = GetComponent<Image>();
		_touchIdArray = new int[3];
		for (int i = 0; i < 3; i++)
		{
			_touchIdArray[i] = -1;
		}
	}

	void Update()
	{
		for (int i = 0; i < 3; i++)
		{
			if (_touchIdArray[i] > 0)
			{
				// A slot is freed when the touch at that index ended or was canceled, or when
				// fewer touches remain than its index.
				if (i < Input.touchCount)
				{
					Touch touch = Input.GetTouch(i);
					if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
					{
						TapUp(i);
					}
				}
				else
				{
					TapUp(i);
				}
			}
		}
	}

	System.Action _upCB;
	System.Action<bool> _downCB;
	public void SetCallback(System.Action upDB, System.Action<bool> downCB)
	{
		_upCB = upDB;
		_downCB = downCB;
	}

	public void TapDown(BaseEventData bed)
	{
		bool allAssigned = true;
		PointerEventData ped = bed as PointerEventData;
		_touchId = ped.pointerId;

		// Pointer ids 0–2 map straight to their slot. Negative ids, from the mouse, take the next
		// slot counted by PC_ACCEPT_FINGER.
		if (ped.pointerId < 3 && ped.pointerId >= 0)
		{
			_touchIdArray[ped.pointerId] = 1;
		}
		else if (ped.pointerId < 0 && PC_ACCEPT_FINGER < 3)
		{
			_touchIdArray[PC_ACCEPT_FINGER] = 1;
			++PC_ACCEPT_FINGER;
		}

		for (int i = 0; i < 3; i++)
		{
			if (_touchIdArray[i] < 0)
			{
				allAssigned = false;
				break;
			}
		}

		if (allAssigned)
		{
			_selfImage.raycastTarget = false;
		}

		if (this._downCB != null)
		{
			_downCB(true);
		}
	}

	public void TapUp(int index)
	{
		if (this._upCB != null)
		{
			_upCB();
		}
		_touchIdArray[index] = -1;
		// Lets the next mouse press reuse the lowest freed slot. With the counter at 2 and slot 0
		// released, it drops to 0.
		PC_ACCEPT_FINGER = Mathf.Min(PC_ACCEPT_FINGER, index);
		_selfImage.raycastTarget = true;
	}
}
