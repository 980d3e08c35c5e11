/*
 * Inspector helper that forces every child TestCharacterAnimator to play the animation named by
 * the current State.
 */
using UnityEngine;

public class UpdateTraderImage : MonoBehaviour
{
	public enum State
	{
		StandStill,
		StandIdle,
		StandIdleBack,
		Sit,
		SitBack,
		SitWork,
		SitWorkBack,
		SitYawn,
		SitYawnBack,
		SitFail,
		SitFailBack,
		SitSpeedUp,
		SitSpeedUpBack,
		SitSleep,
		SitSleepBack,
		StandWalkFail,
		StandWalkBackFail,
	}

	public State current { get; set; }

	public Atlas CharacterAtlas;

	public void RefreshNow()
	{
		foreach (var i in GetComponentsInChildren<TestCharacterAnimator>())
		{
			// The enum member names double as animation names, passed through ToString.
			i.ForcePlay(current.ToString(), true, 0);
		}
	}
}
