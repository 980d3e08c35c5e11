/*
 * Quit confirmation panel: the close button dismisses it and the yes button quits the application.
 */
using UnityEngine;

namespace IXNETEC.Views
{
	public class QuitGamePanelView : BasePanelView
	{
		public void onCloseButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			Close();
		}

		public void OnYesButtonClick()
		{
			SoundManager.PlayButtonGeneral();
			Application.Quit();
		}
	}
}
