/*
 * Shows a loading message whose trailing dots cycle through one, two and three while the view is
 * visible. Show(true) fetches the translated message, activates the object and starts
 * RunLoadingAnimation, while Show(false) clears both flags and deactivates it. The coroutine
 * rewrites the text every LoadAnimationRefreshTime seconds and exits once _isShowing is false.
 * _isRunningCoroutine stops a second Show(true) from starting a parallel loop.
 */
using System.Collections;
using UnityEngine.UI;
using IXNETEC.Views;
using UnityEngine;

public class AnimatedLoadingScreen : BaseView
{
	public Text LoadText;
	
	private string _message = string.Empty;

    public Image HeadImage;

    private bool _isShowing;

	public float LoadAnimationRefreshTime = 0.5f;

    private bool _isRunningCoroutine;

	private int _loadAnimationFrame;
	
	public void Show(bool isShow = true)
	{
        HeadImage.gameObject.SetActive(false);
        UpdateTranslateFontSize();
        if (isShow == true)
		{	
			_message = UserService.GetTranslatedNewMessage("UI_Loading_Loading");

            _isShowing = true;
			_loadAnimationFrame = 0;
			
			this.gameObject.SetActive(true);
	
			LoadText.text = _message;
			
			StartCoroutine(RunLoadingAnimation());
		}
		else
		{
            _isShowing = false;
            // Deactivating the object stops its coroutines before they reach their own flag reset,
            // so it is cleared here to let the next Show(true) start a loop.
            _isRunningCoroutine = false;

			this.gameObject.SetActive(false);
		}
	}
	
	public IEnumerator RunLoadingAnimation()
	{
        if (_isRunningCoroutine == true)
			yield break;

        _isRunningCoroutine = true;

		while (true)
		{
			switch (_loadAnimationFrame)
			{
				case 0:
					LoadText.text = string.Format("{0}.", _message);  
  			        break;
					
				case 1:
						LoadText.text = string.Format("{0}..", _message);  
   			        break;
					
				case 2:
					LoadText.text = string.Format("{0}...", _message);  
  			        break;
			}

            // Frames run 0, 1, 2, 0, giving "message.", "message..", "message..." and back.
            _loadAnimationFrame = (_loadAnimationFrame + 1) % 3;

            if (this._isShowing)
                yield return new WaitForSeconds(this.LoadAnimationRefreshTime);  
             else
            {
                _isRunningCoroutine = false;
                yield break;
            }
		}
	}
}
