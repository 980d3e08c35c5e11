/*
 * Rate-us prompt whose decoration image flips between two sprites every half second. It reports
 * the player's choice through an optional callback: true after the five-star button opens the
 * store page, false for a lower rating or a close.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
	public class RateUsPanelView : BasePanelView
	{
		public Image ImageDecoration;
		public Sprite Sprite1;
		public Sprite Sprite2;

		private float _remainTime;
		private const float AnimationTime = 0.5f;
		private Action<bool> _cb;

		public void Init(Action<bool> cb = null)
		{
			ImageDecoration.sprite = Sprite1;
			_remainTime = AnimationTime;
			_cb = cb;
			UpdateTranslateText();
		}

		public void OnBtn5Star()
		{
			SoundManager.PlayButtonGeneral();
			Application.OpenURL("market://details?id=com.melsatra.google.ixnetec");
			Close();
			if (_cb != null)
			{
				_cb(true);
			}
		}

		public void OnBtn1To4Star()
		{
			OnBtnClose();
		}

		public void OnBtnClose()
		{
			SoundManager.PlayButtonGeneral();
			Close();
			if (_cb != null)
			{
				_cb(false);
			}
		}

		private void Update()
		{
			if (gameObject != null && gameObject.activeSelf)
			{
				_remainTime -= Time.deltaTime;
				if (_remainTime < 0)
				{
					// Adding the period instead of resetting the timer carries a frame's overshoot
					// forward, so the flip rate stays steady.
					_remainTime += AnimationTime;
					if (ImageDecoration.sprite == Sprite1)
					{
						ImageDecoration.sprite = Sprite2;
					}
					else
					{
						ImageDecoration.sprite = Sprite1;
					}
				}
			}
		}
	}
}
