/*
 * Holds the audio ID for the main background music.
 */
using UnityEngine;

namespace IXNETEC.Managers
{
	public class MusicId
	{
		public const string MainBg = "background_music";
	}
}
