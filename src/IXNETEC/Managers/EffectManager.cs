/*
 * Plays short pooled animations for currency gains, buffs, skill bubbles and mail pops. Each
 * public method spawns a prefab from the effect SpawnPool through Spawn and places it under a
 * tagged parent. Most effects convert a scene position into the UI camera's space through viewport
 * coordinates, then run DOTween tweens or sequences whose last step returns the instance to the
 * pool and invokes an optional caller callback. Init must run before any effect, because it fills
 * the parents, pool, UI camera, icons and tap progress bar that every effect reads. Buff effects
 * are also registered under increasing integer indexes so callers can cancel them early through
 * RemoveBuffEffect.
 */
using DG.Tweening;
using PathologicalGames;
using Melsatra;
using System;
using System.Collections.Generic;
using System.Linq;
using IXNETEC.Managers;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace IXNETEC.Managers
{
	/// <summary>
	/// Besides the Init-filled references, the only state kept between calls is the lazily resolved
	/// managers, the cached world-map button and the buff index table.
	/// </summary>
	public class EffectManager : MonoBehaviour
	{
		#region MEMBERS

		// ICONS
		private GameObject _coinIcon;
		private GameObject _gemIcon;
		private GameObject _learningIcon;
		private GameObject _tokenIcon;

		// UI
		private PlayerTapProgressBar _playerTapProgressBar;

		// EFFECT PARENTS
		private GameObject _coinEffectParent;
		private GameObject _effectParent;
		private GameObject _coinPopEffectParent;
		private GameObject _gemPopEffectParent;
		private GameObject _popEffectParent;
		private GameObject _bubbleEffectParent;
		private GameObject _buffEffectParent;

		// SPAWNPOOL
		private SpawnPool _effectSpawnPool;

		// CAMERAS
		private Camera _uiCamera;

		// MANAGERS
		private ViewManager _ViewManager;
		/// <summary>
		/// Resolved through SC on first read and cached; the null check runs on every read, so a
		/// null result is retried next time rather than stored for good.
		/// </summary>
		public ViewManager ViewManager
		{
			get
			{
				if (_ViewManager == null)
				{
					_ViewManager = SC.Resolve<ViewManager>();
				}
				return _ViewManager;
			}
		}
		private SoundManager _SoundManager;
		/// <summary>
		/// Lazily resolved the same way as ViewManager; every effect that plays a sound goes
		/// through this property.
		/// </summary>
		public SoundManager SoundManager
		{
			get
			{
				if (_SoundManager == null)
				{
					_SoundManager = SC.Resolve<SoundManager>();
				}
				return _SoundManager;
			}
		}

		#endregion // MEMBERS

		#region PROPERTIES

		/// <summary>
		/// Pool keys passed to Spawn; each is looked up by name in the effect SpawnPool, so
		/// renaming a prefab means changing its string here.
		/// </summary>
		public const string EarnCoinEffectPrefab = "EarnCoinEffect";
		public const string EarnLearningEffectPrefab = "EarnLearningEffect";

		public const string PopCoinEffectPrefab = "PopCoinEffect";
		public const string PopGemEffectPrefab = "PopGemEffect";
		public const string PopLearningEffectPrefab = "PopLearningEffect";
		public const string PopTokenEffectPrefab = "PopTokenEffect";

		public const string MassiveCoinEffectPrefab = "MassiveCoinEffect";
		public const string MassiveGemEffectPrefab = "MassiveGemEffect";
		public const string MassiveLearningEffectPrefab = "MassiveLearningEffect";
		public const string MassiveTokenEffectPrefab = "MassiveTokenEffect";
		public const string MassiveKeyEffectPrefab = "MassiveKeyEffect";

		public const string BubbleTextEffectPrefab = "BubbleTextEffect";

		public const string PopMailEffectPrefab = "PopMailEffect";

		public const string BuffEffectPrefab = "BuffEffect";
		public const string BuffEffect110Prefab = "BuffEffect110";
		public const string SkillEffect105Prefab = "SkillEffect105";
		public const string SkillBubbleEffect105Prefab = "SkillBubbleEffect105";
		public const string SkillBubbleEffect106Prefab = "SkillBubbleEffect106";
		public const string SkillBubbleEffect107Prefab = "SkillBubbleEffect107";
		public const string SkillBubbleEffect108Prefab = "SkillBubbleEffect108";
		public const string SkillBubbleEffect109Prefab = "SkillBubbleEffect109";
		public const string SkillBubbleEffect110Prefab = "SkillBubbleEffect110";
		public const string SkillBubbleEffect111Prefab = "SkillBubbleEffect111";
		public const string TapGainEffectPrefab = "TapGainEffect";
		public const string PopKeyEffectPrefab = "PopKeyEffect";

		#endregion // PROPERTIES

		#region EFFECT

		/// <summary>
		/// Parameterless completion signal used by most effects; BuffEffect takes a System.Action
		/// instead.
		/// </summary>
		public delegate void Callback();

		/// <summary>
		/// Tag lookups return null when no active object carries the tag, and the effect methods
		/// dereference these fields without checks, so Init belongs after the scene holding them is
		/// loaded and before the first effect call.
		/// </summary>
		public void Init()
		{
			// EFFECT PARENTS
			_coinEffectParent = GameObject.FindGameObjectWithTag("CoinEffectParent");
			_effectParent = GameObject.FindGameObjectWithTag("EffectParent");
			_coinPopEffectParent = GameObject.FindGameObjectWithTag("CoinPopEffectParent");
			_gemPopEffectParent = GameObject.FindGameObjectWithTag("GemPopEffectParent");
			_popEffectParent = GameObject.FindGameObjectWithTag("PopEffectParent");
			_bubbleEffectParent = GameObject.FindGameObjectWithTag("BubbleEffectParent");
			_buffEffectParent = GameObject.FindGameObjectWithTag("BuffEffectParent");

			// SPAWNPOOL
			_effectSpawnPool = PoolManager.Pools["SpawnPool (Effect)"];

			// CAMERA
			_uiCamera = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();

			// ICON
			_coinIcon = GameObject.FindGameObjectWithTag("CoinIcon");
			_learningIcon = GameObject.FindGameObjectWithTag("LearningIcon");
			_gemIcon = GameObject.FindGameObjectWithTag("GemIcon");

			// Only GemHunterSkillEffect and LookToTheStarsSkillEffect read this bar.
			_playerTapProgressBar = FindObjectOfType<PlayerTapProgressBar>();
		}

		/// <summary>
		/// Pooled instances return with whatever transform earlier tweens left (DOScale and DOMove
		/// change scale and position), so the local position, rotation and scale are reset on every
		/// spawn before callers apply their own values; EffectCurrencyPrefab.Init runs only on
		/// prefabs carrying that component.
		/// </summary>
		private GameObject Spawn(string prefabName, Transform parent = null)
		{
			GameObject effectGameObject = _effectSpawnPool.Spawn(prefabName, parent).gameObject;
			effectGameObject.transform.localPosition = Vector3.zero;
			effectGameObject.transform.localRotation = Quaternion.identity;
			effectGameObject.transform.localScale = Vector3.one;

			EffectCurrencyPrefab currency = effectGameObject.GetComponent<EffectCurrencyPrefab>();
			if (currency != null)
			{
				currency.Init();
			}
			return effectGameObject;
		}

		/// <summary>
		/// Reparents the instance under the pool's own transform, pulling it out of the UI parent
		/// it was moved to; callers must not touch the object after this, since the next Spawn can
		/// hand it out again.
		/// </summary>
		public void Despawn(GameObject objectInstance)
		{
			_effectSpawnPool.Despawn(objectInstance.transform, _effectSpawnPool.transform);
		}

		/// <summary>
		/// Rises 15 units over 1 s while the icon fades in over 0.3 s and starts fading out at 0.6
		/// s for 0.4 s, so the fade ends at about 1.0 s, when the move completes and the instance
		/// is despawned.
		/// </summary>
		public void EarnCoinEffect(Vector3 worldPosition)
		{
			GameObject effectGameObject = Spawn(EarnCoinEffectPrefab);

			// Projects the scene point through the main camera to viewport coordinates and back
			// out through the UI camera, giving the UI-space point drawn at the same screen spot;
			// for example a point at screen centre gives viewport (0.5, 0.5) and lands at the
			// centre of the UI camera's view.
			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);
			effectGameObject.transform.SetParent(_coinEffectParent.transform);
			// Position is set after SetParent so it is a world position in UI-camera space; the
			// 12-unit lift puts the effect above the tapped point.
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 12, 0);
			// Overrides the unit scale from Spawn, so the coin appears at half size.
			effectGameObject.transform.localScale = Vector3.one * 0.5f;

			Image currencyIcon = effectGameObject.GetComponentInChildren<Image>();

			// CrossFadeAlpha animates the canvas renderer alpha starting from 0.01, and its third
			// argument ignores Time.timeScale so the fade still runs when the game is paused.
			currencyIcon.canvasRenderer.SetAlpha(0.01f); currencyIcon.CrossFadeAlpha(1, 0.3f, true);

			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(0.6f);
			seq.AppendCallback(() =>
			{
				currencyIcon.CrossFadeAlpha(0.01f, 0.4f, true);
			});
			seq.Play();

			// The move and the fade sequence run independently; only the move's completion
			// despawns, so changing the move duration without the fade timings leaves a visible or
			// early-hidden icon.
			effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 15, 1).SetEase(Ease.OutBack).OnComplete(() =>
			{
				Despawn(effectGameObject);
			});
		}

		/// <summary>
		/// Particle burst placed 50 units above the effect parent's origin; after a fixed 2 s the
		/// particles are stopped, the instance is despawned and the callback runs.
		/// </summary>
		public void MassiveCoinEffect(Callback callback = null)
		{
			GameObject effectGameObject = Spawn(MassiveCoinEffectPrefab);
			effectGameObject.transform.SetParent(_effectParent.transform);
			effectGameObject.transform.localPosition = new Vector3(0, 50, 0);
			effectGameObject.transform.localScale = Vector3.one;

			ParticleSystem particleSystem = effectGameObject.GetComponent<ParticleSystem>();
			particleSystem.DORestart(true);

			SoundManager.Play("sfx_coin_explosion");

			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(2f);
			seq.AppendCallback(() =>
			{
				// Unity's equality treats a destroyed object as null, so an instance destroyed
				// during the 2 s wait is skipped while the callback below still runs.
				if (effectGameObject != null)
				{
					particleSystem.Stop();                   // 파티클 렌더링만 중지
					Despawn(effectGameObject);
				}

				if (callback != null)
				{
					callback();
				}
			});
			seq.Play();
		}

		/// <summary>
		/// Two phases: for 0.6 s the icon and amount fade in over 0.3 s while rising 25 units;
		/// after a 0.3 s hold the text is cleared and for about 1 s the icon fades to 0.7, grows
		/// from 0.5 to full size and flies to the coin icon. The whole run lasts 0.6 + 0.3 + 1.05 =
		/// 1.95 s before despawn and callback.
		/// </summary>
		public void PopCoinEffect(Vector3 worldPosition, long amount, Callback callback = null)
		{
			GameObject effectGameObject = Spawn(PopCoinEffectPrefab);

			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);
			effectGameObject.transform.SetParent(_coinPopEffectParent.transform);
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 12, 0);
			effectGameObject.transform.localScale = Vector3.one;

			Image currencyIcon = effectGameObject.GetComponentInChildren<Image>();
			Text currencyText = effectGameObject.GetComponentInChildren<Text>();

			// Starts the icon at half size so the second phase's DOScale to one reads as growth on
			// the way to the coin icon.
			currencyIcon.transform.localScale = Vector3.one * 0.5f;
			// Alpha is set through the colour here, matching the DOFade tweens below, rather than
			// through the canvas renderer as the other pop effects do.
			currencyIcon.color = new Color(1, 1, 1, 0.01f);
			currencyText.color = new Color(1, 1, 1, 0.01f);
			currencyText.text = Converters.ShortenNumberText(amount);

			SoundManager.PlayTapCoin();

			Sequence seq = DOTween.Sequence();
			Sequence seqFirst = DOTween.Sequence();
			seqFirst.Insert(0, currencyIcon.DOFade(1, 0.3f));
			seqFirst.Insert(0, currencyText.DOFade(1, 0.3f));
			// The rise target is computed from the position set above, at call time.
			seqFirst.Insert(0, effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 25, 0.6f).SetEase(Ease.OutCubic));
			seq.Append(seqFirst);
			seq.AppendInterval(0.3f);
			seq.AppendCallback(() =>
			{
				currencyText.text = string.Empty;
			});
			Sequence seqSecond = DOTween.Sequence();
			seqSecond.Insert(0, currencyIcon.DOFade(0.7f, 1f));
			seqSecond.Insert(0, currencyIcon.transform.DOScale(Vector3.one, 1f));
			// The coin icon's position is read now, when the sequence is built, not when phase two
			// starts 0.9 s later; the 3-unit x offset aims slightly right of the icon.
			seqSecond.Insert(0, effectGameObject.transform.DOMoveX(_coinIcon.transform.position.x + 3f, 1).SetEase(Ease.OutCubic));
			// The y move lasts 0.05 s longer than the x move, so the sequence, and with it the
			// despawn, ends on the y arrival.
			seqSecond.Insert(0, effectGameObject.transform.DOMoveY(_coinIcon.transform.position.y, 1.05f).SetEase(Ease.OutQuad));
			seq.Append(seqSecond);
			// Fires once after both phases, about 1.95 s after the call.
			seq.OnComplete(() =>
			{
				Despawn(effectGameObject);
				if (callback != null)
				{
					callback();
				}
			});
		}

		/// <summary>
		/// Same flow as MassiveCoinEffect with the gem prefab and sound: 2 s of particles, stop,
		/// despawn, then callback.
		/// </summary>
		public void MassiveGemEffect(Callback callback = null)
		{
			GameObject effectGameObject = Spawn(MassiveGemEffectPrefab);
			effectGameObject.transform.SetParent(_effectParent.transform);
			effectGameObject.transform.localPosition = new Vector3(0, 50, 0);
			effectGameObject.transform.localScale = Vector3.one;

			ParticleSystem particleSystem = effectGameObject.GetComponent<ParticleSystem>();
			particleSystem.DORestart(true);

			SoundManager.Play("sfx_gem_explosion");

			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(2f);
			seq.AppendCallback(() =>
			{
				if (effectGameObject != null)
				{
					particleSystem.Stop();                   // 파티클 렌더링만 중지
					Despawn(effectGameObject);
				}

				if (callback != null)
				{
					callback();
				}
			});
			seq.Play();
		}

		/// <summary>
		/// Same flow as MassiveCoinEffect with the token prefab; it plays the gem explosion sound.
		/// </summary>
		public void MassiveTokenEffect(Callback callback = null)
		{
			GameObject effectGameObject = Spawn(MassiveTokenEffectPrefab);
			effectGameObject.transform.SetParent(_effectParent.transform);
			effectGameObject.transform.localPosition = new Vector3(0, 50, 0);
			effectGameObject.transform.localScale = Vector3.one;

			ParticleSystem particleSystem = effectGameObject.GetComponent<ParticleSystem>();
			particleSystem.DORestart(true);

			SoundManager.Play("sfx_gem_explosion");

			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(2f);
			seq.AppendCallback(() =>
			{
				if (effectGameObject != null)
				{
					particleSystem.Stop();                   // 파티클 렌더링만 중지
					Despawn(effectGameObject);
				}

				if (callback != null)
				{
					callback();
				}
			});
			seq.Play();
		}

		/// <summary>
		/// Same flow as MassiveCoinEffect with the key prefab and the gem explosion sound.
		/// </summary>
		public void MassiveKeyEffect(Callback callback = null)
		{
			GameObject effectGameObject = Spawn(MassiveKeyEffectPrefab);
			effectGameObject.transform.SetParent(_effectParent.transform);
			effectGameObject.transform.localPosition = new Vector3(0, 50, 0);
			effectGameObject.transform.localScale = Vector3.one;

			ParticleSystem particleSystem = effectGameObject.GetComponent<ParticleSystem>();
			particleSystem.DORestart(true);

			SoundManager.Play("sfx_gem_explosion");

			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(2f);
			seq.AppendCallback(() =>
			{
				if (effectGameObject != null)
				{
					particleSystem.Stop();                   // 파티클 렌더링만 중지
					Despawn(effectGameObject);
				}

				if (callback != null)
				{
					callback();
				}
			});
			seq.Play();
		}

		/// <summary>
		/// Same timing as EarnCoinEffect (fade in 0.3 s, fade out from 0.6 s to 1.0 s, 1 s rise),
		/// but parented to the general effect parent and shown at full scale.
		/// </summary>
		public void EarnLearningEffect(Vector3 worldPosition)
		{
			GameObject effectGameObject = Spawn(EarnLearningEffectPrefab);
			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);
			effectGameObject.transform.SetParent(_effectParent.transform);
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 12, 0);
			effectGameObject.transform.localScale = Vector3.one;

			Image currencyIcon = effectGameObject.GetComponentInChildren<Image>();

			currencyIcon.canvasRenderer.SetAlpha(0.01f); currencyIcon.CrossFadeAlpha(1, 0.3f, true);

			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(0.6f);
			seq.AppendCallback(() =>
			{
				currencyIcon.CrossFadeAlpha(0.01f, 0.4f, true);
			});
			seq.Play();

			effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 15, 1).SetEase(Ease.OutBack).OnComplete(() =>
			{
				Despawn(effectGameObject);
			});
		}

		/// <summary>
		/// Rises 15 units over 0.6 s, holds 0.4 s, then at 1.0 s clears the amount and flies toward
		/// the learning icon; the y move lasts 1.3 s, so the arrival sound, despawn and callback
		/// come about 2.3 s after the call.
		/// </summary>
		public void PopLearningEffect(Vector3 worldPosition, long amount, Callback callback = null)
		{
			GameObject effectGameObject = Spawn(PopLearningEffectPrefab);

			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);
			effectGameObject.transform.SetParent(_popEffectParent.transform);
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 12, 0);
			effectGameObject.transform.localScale = Vector3.one;

			Image currencyIcon = effectGameObject.GetComponentInChildren<Image>();
			Text currencyText = effectGameObject.GetComponentInChildren<Text>();

			currencyIcon.transform.localScale = Vector3.one * 0.8f;
			// Only the text starts nearly transparent; the icon is visible from the first frame at
			// 0.8 scale.
			currencyText.canvasRenderer.SetAlpha(0.01f);
			currencyText.text = Converters.ShortenNumberText(amount);
			currencyText.CrossFadeAlpha(1, 0.3f, true);

			SoundManager.Play("sfx_character_learning_appear");

			Sequence seq = DOTween.Sequence();
			seq.Append(effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 15, 0.6f).SetEase(Ease.OutCubic));
			seq.AppendInterval(0.4f);
			seq.AppendCallback(() =>
			{
				currencyText.text = string.Empty;
				// These tweens start inside the callback and are not part of seq, so the learning
				// icon's position is read at 1.0 s and the sequence itself ends before the flight
				// does.
				currencyIcon.transform.DOScale(Vector3.one, 1.2f);
				effectGameObject.transform.DOMoveX(_learningIcon.transform.position.x, 1.2f).SetEase(Ease.OutCubic);
				// Completion hangs on the longer y move (1.3 s against 1.2 s for x), so the object
				// has reached the icon on both axes before it is despawned.
				effectGameObject.transform.DOMoveY(_learningIcon.transform.position.y, 1.3f).SetEase(Ease.OutQuad).OnComplete(() =>
				{
					SoundManager.Play("sfx_player_earn_learning");
					Despawn(effectGameObject);
					if (callback != null)
					{
						callback();
					}
				});
			});
			seq.Play();
		}

		public void MassiveLearningEffect(Callback callback = null)
		{
			GameObject effectGameObject = Spawn(MassiveLearningEffectPrefab);
			effectGameObject.transform.SetParent(_effectParent.transform);
			effectGameObject.transform.localPosition = new Vector3(0, 50, 0);
			effectGameObject.transform.localScale = Vector3.one;

			ParticleSystem particleSystem = effectGameObject.GetComponent<ParticleSystem>();
			particleSystem.DORestart(true);

			SoundManager.Play("sfx_player_earn_learning");

			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(2f);
			seq.AppendCallback(() =>
			{
				if (effectGameObject != null)
				{
					particleSystem.Stop();                   // 파티클 렌더링만 중지
					Despawn(effectGameObject);
				}

				if (callback != null)
				{
					callback();
				}
			});
			seq.Play();
		}

		/// <summary>
		/// Same animation as PopGemEffect, but the position is already in UI space, so the camera
		/// projection is skipped and only the 12-unit lift is added.
		/// </summary>
		public void UIPopGemEffect(Vector3 uiPosition, long amount, Callback callback = null)
		{
			GameObject effectGameObject = Spawn(PopGemEffectPrefab);
			effectGameObject.transform.SetParent(_gemPopEffectParent.transform);
			effectGameObject.transform.position = uiPosition + new Vector3(0, 12, 0);
			effectGameObject.transform.localScale = Vector3.one;

			Image currencyIcon = effectGameObject.GetComponentInChildren<Image>();
			Text currencyText = effectGameObject.GetComponentInChildren<Text>();

			currencyIcon.transform.localScale = Vector3.one * 0.8f;
			currencyText.canvasRenderer.SetAlpha(0.01f);
			currencyText.text = Converters.ShortenNumberText(amount);
			currencyText.CrossFadeAlpha(1, 0.3f, true);

			SoundManager.Play("sfx_character_gem_appear");

			Sequence seq = DOTween.Sequence();
			seq.Append(effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 15, 0.6f).SetEase(Ease.OutCubic));
			seq.AppendInterval(0.4f);
			seq.AppendCallback(() =>
			{
				currencyText.text = string.Empty;
				currencyIcon.transform.DOScale(Vector3.one, 2f);
				effectGameObject.transform.DOMoveX(_gemIcon.transform.position.x, 2f).SetEase(Ease.OutCubic);
				effectGameObject.transform.DOMoveY(_gemIcon.transform.position.y, 2.1f).SetEase(Ease.OutQuad).OnComplete(() =>
				{
					SoundManager.Play("sfx_player_earn_gem");
					Despawn(effectGameObject);
					if (callback != null)
					{
						callback();
					}
				});
			});
			seq.Play();
		}

		/// <summary>
		/// Rises 15 units in 0.6 s, holds 0.4 s, then flies to the gem icon for 2 s in x and 2.1 s
		/// in y; the earn sound, despawn and callback come about 3.1 s after the call.
		/// </summary>
		public void PopGemEffect(Vector3 worldPosition, long amount, Callback callback = null)
		{
			GameObject effectGameObject = Spawn(PopGemEffectPrefab);

			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);
			effectGameObject.transform.SetParent(_gemPopEffectParent.transform);
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 12, 0);
			effectGameObject.transform.localScale = Vector3.one;

			Image currencyIcon = effectGameObject.GetComponentInChildren<Image>();
			Text currencyText = effectGameObject.GetComponentInChildren<Text>();

			currencyIcon.transform.localScale = Vector3.one * 0.8f;
			currencyText.canvasRenderer.SetAlpha(0.01f);
			currencyText.text = Converters.ShortenNumberText(amount);
			currencyText.CrossFadeAlpha(1, 0.3f, true);

			SoundManager.Play("sfx_character_gem_appear");

			Sequence seq = DOTween.Sequence();
			seq.Append(effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 15, 0.6f).SetEase(Ease.OutCubic));
			seq.AppendInterval(0.4f);
			seq.AppendCallback(() =>
			{
				currencyText.text = string.Empty;
				currencyIcon.transform.DOScale(Vector3.one, 2f);
				// Target read from the gem icon at 1.0 s, when the callback runs.
				effectGameObject.transform.DOMoveX(_gemIcon.transform.position.x, 2f).SetEase(Ease.OutCubic);
				effectGameObject.transform.DOMoveY(_gemIcon.transform.position.y, 2.1f).SetEase(Ease.OutQuad).OnComplete(() =>
				{
					SoundManager.Play("sfx_player_earn_gem");
					Despawn(effectGameObject);
					if (callback != null)
					{
						callback();
					}
				});
			});
			seq.Play();
		}

		/// <summary>
		/// Rises higher (45 units) and holds longer (0.8 s) than the gem pop; at 1.4 s it clears
		/// the text, fades the icon out over 0.4 s and heads to the gem icon, with despawn and
		/// callback when the 2.1 s y move ends, about 3.5 s after the call.
		/// </summary>
		public void PopTokenEffect(Vector3 worldPosition, long amount, Callback callback = null)
		{
			GameObject effectGameObject = Spawn(PopTokenEffectPrefab);
			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);
			// No SetParent runs here, so the instance keeps the parent Spawn gave it and only its
			// world position is set.
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 12, 0);
			effectGameObject.transform.localScale = Vector3.one;

			Image currencyIcon = effectGameObject.GetComponentInChildren<Image>();
			Text currencyText = effectGameObject.GetComponentInChildren<Text>();

			currencyIcon.transform.localScale = Vector3.one * 0.8f;
			currencyText.canvasRenderer.SetAlpha(0.01f);
			currencyText.text = Converters.ShortenNumberText(amount);
			currencyText.CrossFadeAlpha(1, 0.3f, true);

			SoundManager.Play("sfx_character_gem_appear");

			Sequence seq = DOTween.Sequence();
			seq.Append(effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 45, 0.6f).SetEase(Ease.OutCubic));
			seq.AppendInterval(0.8f);
			seq.AppendCallback(() =>
			{
				currencyText.text = string.Empty;
				// The icon fades to 0.01 in 0.4 s while the 2 s flight continues.
				currencyIcon.CrossFadeAlpha(0.01f, 0.4f, true);
				Sequence seq2 = DOTween.Sequence();
				seq2.AppendInterval(0.4f);
				effectGameObject.transform.DOMoveX(_gemIcon.transform.position.x, 2f).SetEase(Ease.OutCubic);
				effectGameObject.transform.DOMoveY(_gemIcon.transform.position.y, 2.1f).SetEase(Ease.OutQuad).OnComplete(() =>
				{
					SoundManager.Play("sfx_player_earn_gem");
					Despawn(effectGameObject);
					if (callback != null)
					{
						callback();
					}
				});
				seq2.Play();
			});
			seq.Play();
		}

		/// <summary>
		/// Cached on first successful lookup; while no WorldMapButton-tagged object exists, each
		/// PopKeyEffect call searches again.
		/// </summary>
		private GameObject _worldBtn;
		/// <summary>
		/// When no world-map button can be found it returns before spawning anything, and the
		/// callback is not invoked in that case.
		/// </summary>
		public void PopKeyEffect(Vector3 uiPosition, long amount = 1, Callback callback = null)
		{
			if (_worldBtn == null)
			{
				_worldBtn = GameObject.FindGameObjectWithTag("WorldMapButton");
				if (_worldBtn == null)
				{
					return;
				}
			}

			GameObject effectGameObject = Spawn(PopKeyEffectPrefab);
			effectGameObject.transform.SetParent(_gemPopEffectParent.transform);
			// The position is taken as already in UI space, like UIPopGemEffect.
			effectGameObject.transform.position = uiPosition + new Vector3(0, 12, 0);
			effectGameObject.transform.localScale = Vector3.one;

			Image currencyIcon = effectGameObject.GetComponentInChildren<Image>();
			Text currencyText = effectGameObject.GetComponentInChildren<Text>();

			currencyIcon.transform.localScale = Vector3.one * 0.8f;
			currencyText.canvasRenderer.SetAlpha(0.01f);
			currencyText.text = Converters.ShortenNumberText(amount);
			currencyText.CrossFadeAlpha(1, 0.3f, true);

			SoundManager.Play("sfx_character_gem_appear");

			Sequence seq = DOTween.Sequence();
			seq.Append(effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 15, 0.6f).SetEase(Ease.OutCubic));
			seq.AppendInterval(0.4f);
			seq.AppendCallback(() =>
			{
				currencyText.text = string.Empty;
				currencyIcon.transform.DOScale(Vector3.one, 2f);
				// Uses the same 0.6 s rise, 0.4 s hold and 2 s / 2.1 s flight as the gem pop, but
				// aims at the world-map button.
				effectGameObject.transform.DOMoveX(_worldBtn.transform.position.x, 2f).SetEase(Ease.OutCubic);
				effectGameObject.transform.DOMoveY(_worldBtn.transform.position.y, 2.1f).SetEase(Ease.OutQuad).OnComplete(() =>
				{
					SoundManager.Play("sfx_player_earn_gem");
					Despawn(effectGameObject);
					if (callback != null)
					{
						callback();
					}
				});
			});
			seq.Play();
		}

		/// <summary>
		/// Sets the first Text child to the given string, shows the bubble 28 units above the
		/// projected point for 2 s, then despawns and invokes the callback.
		/// </summary>
		public void BubbleTextEffect(Vector3 worldPosition, string text, Callback callback = null)
		{
			GameObject effectGameObject = Spawn(BubbleTextEffectPrefab);

			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);
			effectGameObject.transform.SetParent(_bubbleEffectParent.transform);
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 28, 0);
			effectGameObject.transform.localScale = Vector3.one;

			effectGameObject.GetComponentInChildren<Text>().text = text;

			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(2f);
			seq.AppendCallback(() =>
			{
				Despawn(effectGameObject);
				if (callback != null)
				{
					callback();
				}
			});
			seq.Play();
		}

		/// <summary>
		/// Passes skill id 0, which is not 110, so the overload below picks the plain buff prefab.
		/// </summary>
		public int BuffEffect(Vector3 worldPosition, int remainTime, Action finishCB = null)
		{
			return BuffEffect(0, worldPosition, remainTime, finishCB);
		}

		/// <summary>
		/// Skill id 110 picks BuffEffect110 and every other id the plain prefab; the instance sits
		/// 15 units right of the projected point at 0.8 scale. Its lifetime sequence is handed to
		/// the prefab's SequenceObject and the instance is registered for an index, returned so
		/// callers can end it early; for example, on the first call BuffEffect(110, pos, 30)
		/// returns 1 and finishes 30 s later.
		/// </summary>
		public int BuffEffect(int skillId, Vector3 worldPosition, int remainTime, Action finishCB = null)
		{
			GameObject effectGameObject = null;
			if (skillId != 110)
			{
				effectGameObject = Spawn(BuffEffectPrefab);
			}
			else
			{
				effectGameObject = Spawn(BuffEffect110Prefab);
			}

			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);

			effectGameObject.transform.SetParent(_buffEffectParent.transform);
			effectGameObject.transform.position = worldPositionForUI + new Vector3(15, 0, 0);
			effectGameObject.transform.localScale = Vector3.one * 0.8f;

			Sequence seq = DOTween.Sequence();
			// Both buff prefabs need a SequenceObject component; RemoveBuffEffect reaches this
			// sequence through it.
			effectGameObject.GetComponent<SequenceObject>().AssignSequence(seq);
			int index = AssignEffectObject(effectGameObject);
			// remainTime is in seconds; 0 lets the finishing callback run almost at once.
			seq.AppendInterval(remainTime);
			seq.AppendCallback(() =>
			{
				// Removing by index first keeps the table from holding a pooled object that may be
				// reused; if the caller already removed this index, the ContainsKey check makes
				// this call do nothing.
				RemoveBuffEffect(index);
				Despawn(effectGameObject);
				if(finishCB != null)
				{
					finishCB();
				}
			});
			seq.Play();

			return index;
		}

		/// <summary>
		/// Pre-incremented before use, so the first index handed out is 1; it is never reset or
		/// reused in this class.
		/// </summary>
		int _assignEffectIndex = 0;
		private Dictionary<int, GameObject> _effectObjectDictionary;
		/// <summary>
		/// Created on first access, so the buff table exists even if no buff was ever registered
		/// before RemoveBuffEffect is called.
		/// </summary>
		private Dictionary<int, GameObject> EffectObjectDictionary
		{
			get
			{
				if (_effectObjectDictionary == null)
				{
					_effectObjectDictionary = new Dictionary<int, GameObject>();
				}
				return _effectObjectDictionary;
			}
		}

		/// <summary>
		/// Index assignment through the indexer overwrites an existing key instead of throwing.
		/// </summary>
		private int AssignEffectObject(GameObject effObject)
		{
			_assignEffectIndex++;
			EffectObjectDictionary[_assignEffectIndex] = effObject;

			return _assignEffectIndex;
		}

		/// <summary>
		/// Unknown indexes are ignored. The entry is removed before anything else, ClearSequence
		/// runs only when Unity still sees the object as alive, and with despawn false the object
		/// is left spawned.
		/// </summary>
		public void RemoveBuffEffect(int effectIndex, bool despawn = false)
		{
			if (EffectObjectDictionary.ContainsKey(effectIndex))
			{
				GameObject effGo = EffectObjectDictionary[effectIndex];
				EffectObjectDictionary.Remove(effectIndex);
				if (effGo != null)
				{
					effGo.GetComponent<SequenceObject>().ClearSequence();
				}

				if (despawn)
				{
					Despawn(effGo);
				}
			}
		}

		/// <summary>
		/// Only skill ids 105 and 109 show an effect, both with the SkillEffect105 prefab; any
		/// other id returns without spawning and without invoking the callback.
		/// </summary>
		public void SkillEffect(Vector3 worldPosition, int skillId, Callback callback = null)
		{
			GameObject effectGameObject = null;
			switch (skillId)
			{
				case 105:
					effectGameObject = Spawn(SkillEffect105Prefab);
					break;
				case 109:
					effectGameObject = Spawn(SkillEffect105Prefab);
					break;
			}

			if(effectGameObject == null)
			{
				return;
			}

			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);
			effectGameObject.transform.SetParent(_bubbleEffectParent.transform);
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 48, 0);
			effectGameObject.transform.localScale = Vector3.one*1.2f;

			// A scale loop from 1.2 to 1.4 and back every 0.2 s with no end; it never completes on
			// its own, so it must be killed before despawn or it would keep scaling the pooled
			// instance after reuse.
			Tween pulse = effectGameObject.transform.DOScale(1.4f, 0.2f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);


			Sequence seq = DOTween.Sequence();
			// After 3.4 s the pulse is killed, the instance despawned and the callback invoked, in
			// that order.
			seq.AppendInterval(3.4f);
			seq.AppendCallback(() =>
			{
				pulse.Kill();
				Despawn(effectGameObject);
				if (callback != null)
				{
					callback();
				}
			});
			seq.Play();
		}

		/// <summary>
		/// Skill ids 105 to 111 each map to their own bubble prefab; any other id returns without
		/// spawning or invoking the callback. The text is set only when the prefab carries a
		/// TextSetter.
		/// </summary>
		public void SkillBubbleEffect(Vector3 worldPosition, int skillId, string bubbleText, Callback callback = null)
		{
			GameObject effectGameObject = null;
			switch (skillId)
			{
				case 105:
					effectGameObject = Spawn(SkillBubbleEffect105Prefab);
					break;
				case 106:
					effectGameObject = Spawn(SkillBubbleEffect106Prefab);
					break;
				case 107:
					effectGameObject = Spawn(SkillBubbleEffect107Prefab);
					break;
				case 108:
					effectGameObject = Spawn(SkillBubbleEffect108Prefab);
					break;
				case 109:
					effectGameObject = Spawn(SkillBubbleEffect109Prefab);
					break;
				case 110:
					effectGameObject = Spawn(SkillBubbleEffect110Prefab);
					break;
				case 111:
					effectGameObject = Spawn(SkillBubbleEffect111Prefab);
					break;
				default:
					return;
			}

			TextSetter ts = effectGameObject.GetComponent<TextSetter>();
			if(ts != null)
			{
				ts.TranslateText.text = bubbleText;
			}

			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);
			effectGameObject.transform.SetParent(_bubbleEffectParent.transform);
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 28, 0);
			// Starts at 0.2 scale so the tween below pops it up to full size.
			effectGameObject.transform.localScale = Vector3.one*0.2f;

			// The second argument to SetEase is the OutBack overshoot; at 5 the bubble swings well
			// past full size before settling within 0.2 s.
			effectGameObject.transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack, 5);


			Sequence seq = DOTween.Sequence();
			// The bubble stays 3.4 s in all, then despawns and invokes the callback.
			seq.AppendInterval(3.4f);
			seq.AppendCallback(() =>
			{
				Despawn(effectGameObject);
				if (callback != null)
				{
					callback();
				}
			});
			seq.Play();
		}

		/// <summary>
		/// Placed 17 units left and 12 up from the projected point; it fades in over 0.3 s, starts
		/// fading out at 1.7 s, and reaches 0.01 alpha at 2.0 s, when the 2 s rise ends and the
		/// despawn and callback run.
		/// </summary>
		public void PopMailEffect(Vector3 worldPosition, Callback callback = null)
		{
			GameObject effectGameObject = Spawn(PopMailEffectPrefab);

			Vector3 positionInViewport = Camera.main.WorldToViewportPoint(worldPosition);
			Vector3 worldPositionForUI = _uiCamera.ViewportToWorldPoint(positionInViewport);
			effectGameObject.transform.SetParent(_popEffectParent.transform);
			effectGameObject.transform.position = worldPositionForUI + new Vector3(-17, 12, 0);
			effectGameObject.transform.localScale = Vector3.one;

			Image icon = effectGameObject.GetComponentInChildren<Image>();

			icon.canvasRenderer.SetAlpha(0.01f); icon.CrossFadeAlpha(1, 0.3f, true);

			SoundManager.Play("sfx_player_earn_coin");

			Sequence seq = DOTween.Sequence();
			seq.AppendInterval(1.7f);
			seq.AppendCallback(() =>
			{
				icon.CrossFadeAlpha(0.01f, 0.3f, true);
			});
			seq.Play();

			effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 15, 2).SetEase(Ease.OutCirc).OnComplete(() =>
			{
				Despawn(effectGameObject);
				if (callback != null)
				{
					callback();
				}
			});
		}
		#endregion // EFFECT

		#region EFFECT_SKILLS

		// 보석사냥꾼
		public void GemHunterSkillEffect(string message)
		{
			// Passing the reward text as parent means Spawn's local reset puts the instance on
			// that text before the world position below lifts it 12 units.
			GameObject effectGameObject = Spawn(TapGainEffectPrefab, _playerTapProgressBar.GemRewardProcessText.transform);

			Text currencyText = effectGameObject.GetComponentInChildren<Text>();

			Vector3 worldPositionForUI = _playerTapProgressBar.GemRewardProcessText.transform.position;
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 12, 0);
			effectGameObject.transform.localScale = Vector3.one;

			
			currencyText.canvasRenderer.SetAlpha(0.01f);
			currencyText.text = message;
			currencyText.CrossFadeAlpha(1, 0.3f, true);

			SoundManager.Play("sfx_character_gem_appear");

			Sequence seq = DOTween.Sequence();
			// Rises 10 units in 0.3 s and holds 0.8 s; at 1.1 s the message is cleared and a
			// nested sequence despawns the instance 0.4 s later, about 1.5 s after the call. No
			// callback is offered.
			seq.Append(effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 10, 0.3f).SetEase(Ease.OutCubic));
			seq.AppendInterval(0.8f);
			seq.AppendCallback(() =>
			{
				currencyText.text = string.Empty;
				Sequence seqText = DOTween.Sequence();
				seqText.AppendInterval(0.4f);
				seqText.AppendCallback(() =>
				{
					Despawn(effectGameObject);
				});
				seqText.Play();				
			});
			seq.Play();
		}
		// 별보러가자
		public void LookToTheStarsSkillEffect(string message)
		{
			// Same timing as GemHunterSkillEffect, anchored to the progress bar's token reward
			// text instead of the gem reward text.
			GameObject effectGameObject = Spawn(TapGainEffectPrefab, _playerTapProgressBar.TokenRewardProcessText.transform);
			
			Text currencyText = effectGameObject.GetComponentInChildren<Text>();

			Vector3 worldPositionForUI = _playerTapProgressBar.TokenRewardProcessText.transform.position;
			effectGameObject.transform.position = worldPositionForUI + new Vector3(0, 12, 0);
			effectGameObject.transform.localScale = Vector3.one;

			currencyText.canvasRenderer.SetAlpha(0.01f);
			currencyText.text = message;
			currencyText.CrossFadeAlpha(1, 0.3f, true);

			SoundManager.Play("sfx_character_gem_appear");

			Sequence seq = DOTween.Sequence();
			seq.Append(effectGameObject.transform.DOMoveY(effectGameObject.transform.position.y + 10, 0.3f).SetEase(Ease.OutCubic));
			seq.AppendInterval(0.8f);
			seq.AppendCallback(() =>
			{
				currencyText.text = string.Empty;
				Sequence seqText = DOTween.Sequence();
				seqText.AppendInterval(0.4f);
				seqText.AppendCallback(() =>
				{
					Despawn(effectGameObject);
				});
				seqText.Play();
			});
			seq.Play();
		}

		#endregion // EFFECT_SKILLS
	}
}
