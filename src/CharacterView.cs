/*
 * Walks a character along named lists of path nodes. AssignCharacterPath must register a list
 * before BeginCharacterPath looks it up. BeginCharacterPath stops every coroutine on this
 * component and starts MovePath, so only one walk runs at a time. MovePath slides the IsoObject
 * toward each node once per fixed update. At each node it applies that node's size, facing and
 * animation, and it runs the optional callback after the last node.
 */
using System.Collections.Generic;
using System.Collections;
using IXNETEC.Views;
using UnityEngine;

public class CharacterView : BaseView
{
	public CharacterAnimator CharacterAnimator;
    public IsoObject IsoObject;

	protected Vector3 FACE_LEFT = Vector3.zero;
	/// <summary>
	/// Right is a 180 degree turn about y, which mirrors the sprite. Left is no rotation.
	/// </summary>
	protected Vector3 FACE_RIGHT = new Vector3(0f, 180f, 0f);

	public virtual void AssignFacing(Vector3 facing)
	{
		IsoObject.transform.localEulerAngles = facing;

        if (CharacterAnimator.BgSprite != null)
        {
            CharacterAnimator.BgSprite.transform.localEulerAngles = facing;
        }

		_currentFacing = facing;
	}

	public virtual void AssignAnimation(CharacterPathObject characterPathObject)
	{
		IsoObject.Size = characterPathObject.IsoSpot.Size;
		AssignFacing(characterPathObject.Facing);

		CharacterAnimator.Play(characterPathObject.AnimationName);
	}

	public Dictionary<CharacterPathType, List<CharacterPathObject>> CharacterPath = new Dictionary<CharacterPathType, List<CharacterPathObject>>();

	public void AssignCharacterPath(CharacterPathType characterPathType, List<CharacterPathObject> CharacterPathObjectList)
	{
		// Dictionary.Add throws if a list is already registered for the same path type.
		CharacterPath.Add(characterPathType, CharacterPathObjectList);
	}

	public void BeginCharacterPath(CharacterPathType characterPathType, Callback callback = null)
	{
		List<CharacterPathObject> currentPath = CharacterPath[characterPathType];
        
		StopAllCoroutines();
		StartCoroutine(MovePath(currentPath, callback));
	}

	protected const float SPEED_MULTIPLIER = 0.25f;

	public float MovementSpeed = 100;

	public delegate void Callback();

	protected Vector3 _currentFacing = Vector3.zero;

	public virtual IEnumerator MovePath(List<CharacterPathObject> pathList, Callback callback)
	{
		int index = 0;

		Vector3 prevPosition = this.IsoObject.Position;
		CharacterPathObject node = pathList[index];

		while (index < pathList.Count)
		{
			// A teleport node places the character on its spot at once and waits one fixed tick.
			// If it is the last node, the callback runs here and the coroutine ends.
			if (node.Teleport)
			{
				this.IsoObject.Position = node.IsoSpot.Position;
				AssignAnimation(node);

				if (++index < pathList.Count)
				{
					prevPosition = node.IsoSpot.Position;
					node = pathList[index];
					yield return new WaitForFixedUpdate();
					continue;
				}

				if (callback != null)
				{
					callback();
				}

				yield break;
			}

			// This is the fraction of the segment covered per fixed tick. With speed 100, 25 units
			// per second results; over a 5-unit segment at 0.02 s per tick the step is 0.1, about
			// ten ticks. A zero-length segment gives an infinite step, and the clamped Lerp lands
			// on the node after one tick.
			float step = MovementSpeed * SPEED_MULTIPLIER / (node.IsoSpot.Position - prevPosition).magnitude * Time.fixedDeltaTime;
			float t = 0f;

			while (t <= 1f)
			{
				t += step;

				this.IsoObject.Position = Vector3.Lerp(prevPosition, node.IsoSpot.Position, t);

				yield return new WaitForFixedUpdate();
			}

			AssignAnimation(node);

			if (++index >= pathList.Count)
			{
				break;
			}

			prevPosition = node.IsoSpot.Position;
			node = pathList[index];
		}

		if (callback != null)
		{
			callback();
		}
	}
}
