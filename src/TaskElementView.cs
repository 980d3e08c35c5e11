/*
 * Fills one task row from a UserTask. Init stores the task and a click callback, then sets the
 * icons, the title and progress text, and the finish or Go state. Every choice is keyed on the
 * numeric TaskId. TypeId1, or TypeId2 for task 20 when the player is not male, selects the related
 * investor, trader, skill, decoration, location or company through UserService. ResetElement
 * clears the stored task, and OnBtnGoClick hands it back to the callback.
 */
using System;
using Text = UnityEngine.UI.Text;
using Button = UnityEngine.UI.Button;
using UnityEngine;
using UnityEngine.UI;

using IXNETEC.Business;

public class TaskElementView : IXNETEC.Views.BaseElementView
{
	public Text TextTaskTitle;
	public Image ImageFinish;
	public Text TextTaskDetail;
	public Image ImageIcon;
	public Image ImageTraderHead;
	public Image ImageTraderBody;
	public Image ImageIcon2;
	public Button BtnGo;
	public Image ImageFinishBg;

	/// <summary>
	/// This is the width and height bound given to GetSpriteResize when fitting sprites into
	/// ImageIcon.
	/// </summary>
	const float ImageSize = 20;

	UserTask _userTask;
	Action<UserTask> _cb;

	public void Init(UserTask ut, Action<UserTask> cb)
	{
		_userTask = ut;
		_cb = cb;

		UpdateImage();
		UpdateTaskDescription();
		UpdateTranslateText();
	}

	/// <summary>
	/// All four images are hidden first, so nothing from an earlier task stays visible. Each case
	/// then either shows a portrait, sets ImageIcon itself, or records up to two IconAtlas sprite
	/// names that are applied at the end.
	/// </summary>
	void UpdateImage()
	{
		if (_userTask == null)
		{
			return;
		}

		ImageIcon.gameObject.SetActive(false);
		ImageIcon2.gameObject.SetActive(false);
		ImageTraderHead.gameObject.SetActive(false);
		ImageTraderBody.gameObject.SetActive(false);

		string iconSpriteName = null;
		string iconSpriteName2 = null;
		switch (_userTask.TaskId)
		{
			case 1:
			case 6:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 14:
			case 15:
			case 21:
			case 23:
			case 26:
			case 27:
			case 31:
			case 32:
			case 33:
			case 34:
			case 35:
				// These tasks have one fixed icon; for example, task 8 gives quest_icon_8.
				iconSpriteName = string.Format("quest_icon_{0}", _userTask.TaskId);
				break;
			case 2:
				// If the investor is missing, task 2 shows no image at all.
				var investor = UserService.GetInvestor(_userTask.TypeId1);
				if (investor != null)
				{
					ImageTraderHead.gameObject.SetActive(true);
					ImageTraderBody.gameObject.SetActive(true);
					ImageTraderHead.sprite = ViewManager.GetInvestorHeadSprite(investor);
					ImageTraderBody.sprite = ViewManager.GetInvestorBodySprite(investor);
					CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead, -2);
					CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody, -2);
				}
				break;
			case 3:
			case 24:
			case 25:
			case 29:
			case 36:
				// The icon also depends on TypeId1; for example, task 24 with TypeId1 3 gives
				// quest_icon_24_3.
				iconSpriteName = string.Format("quest_icon_{0}_{1}", _userTask.TaskId, _userTask.TypeId1);
				break;
			case 4:
			case 5:
			case 7:
				// The investment's own icon fills the main slot. Tasks 4 and 5 also put their
				// quest icon in the second slot.
				var playerInvestment = UserService.GetPlayerInvestment(_userTask.TypeId1);
				if (playerInvestment != null)
				{
					iconSpriteName = playerInvestment.Icon;
				}
				
				if (_userTask.TaskId != 7)
				{
					iconSpriteName2 = string.Format("quest_icon_{0}", _userTask.TaskId);
				}

				break;
			case 13:
				// The trader portrait appears only if the trader exists, but the quest_icon_13
				// badge is set either way.
				var trader = UserService.GetTrader(_userTask.TypeId1);
				if (trader != null)
				{
					ImageTraderHead.gameObject.SetActive(true);
					ImageTraderBody.gameObject.SetActive(true);
					ImageTraderHead.sprite = ViewManager.GetHeadSprite(trader);
					ImageTraderBody.sprite = ViewManager.GetBodySprite(trader);
					CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead, -2);
					CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody, -2);
				}

				iconSpriteName2 = string.Format("quest_icon_{0}", _userTask.TaskId);
				break;
			case 16:
			case 17:
			case 18:
				var skill = UserService.GetSkill(_userTask.TypeId1);
				if (skill != null)
				{
					// For BossTap, the player's own head and body sprites, named from
					// PlayerCharacterId, replace the skill icon.
					if (skill.SkillId == PlayerSkillId.BossTap)
					{
						ImageTraderHead.gameObject.SetActive(true);
						ImageTraderBody.gameObject.SetActive(true);
						ImageTraderHead.sprite = ViewManager.MapAtlas.GetSprite("player_" + UserService.UserPlayer.PlayerCharacterId + "_head_front_3");
						ImageTraderBody.sprite = ViewManager.MapAtlas.GetSprite("player_" + UserService.UserPlayer.PlayerCharacterId + "_stand_body_front_3");
						CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead, -4);
						CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody, -4);
					}
					else
					{
						iconSpriteName = skill.Icon;
					}
				}

				// Only task 18 adds the second-slot badge.
				if (_userTask.TaskId == 18)
				{
					iconSpriteName2 = string.Format("quest_icon_{0}", _userTask.TaskId);
				}

				break;
			case 19:
				var decoration = UserService.GetDecoration(_userTask.TypeId1);
				if (decoration != null)
				{
					// Tasks 19 and 20 set and activate ImageIcon from MapAtlas here, so the
					// IconAtlas step below does not replace it.
					ImageIcon.gameObject.SetActive(true);
					ImageIcon.sprite = ViewManager.GetDecorationSprite(decoration);
					ImageIcon.GetComponent<RectTransform>().SetSize(Converters.GetSpriteResize(ImageIcon.sprite, ImageSize, ImageSize));
				}
				break;
			case 20:
				// Players for whom IsMale is false use TypeId2; the others use TypeId1.
				int customId = UserService.UserPlayer.IsMale() ? _userTask.TypeId1 : _userTask.TypeId2;
				var playerCustom = UserService.GetPlayerCustom(customId);
				if (playerCustom != null)
				{
					ImageIcon.gameObject.SetActive(true);
					ImageIcon.sprite = ViewManager.MapAtlas.GetSprite(playerCustom.GetDisplaySpriteName());
					ImageIcon.GetComponent<RectTransform>().SetSize(Converters.GetSpriteResize(ImageIcon.sprite, ImageSize, ImageSize));
				}
				break;
			case 22:
				// Unlike task 13, the badge appears only when the trader is found.
				var quTrader = UserService.GetTrader(_userTask.TypeId1);
				if (quTrader != null)
				{
					ImageTraderHead.gameObject.SetActive(true);
					ImageTraderBody.gameObject.SetActive(true);
					ImageTraderHead.sprite = ViewManager.GetHeadSprite(quTrader);
					ImageTraderBody.sprite = ViewManager.GetBodySprite(quTrader);
					CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead, -6);
					CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody, -6);
					iconSpriteName2 = string.Format("quest_icon_{0}", _userTask.TaskId);
				}
				break;
			case 30:
				var qutTrader = UserService.GetTrader(_userTask.TypeId1);
				if (qutTrader != null)
				{
					ImageTraderHead.gameObject.SetActive(true);
					ImageTraderBody.gameObject.SetActive(true);
					ImageTraderHead.sprite = ViewManager.GetHeadSprite(qutTrader);
					ImageTraderBody.sprite = ViewManager.GetBodySprite(qutTrader);
					CommonUIFunction.AdjustTraderHeadImage(ImageTraderHead, -6);
					CommonUIFunction.AdjustTraderBodyImage(ImageTraderBody, -6);
					iconSpriteName2 = string.Format("quest_icon_{0}", _userTask.TaskId);
				}
				else
				{
					// Without a trader, task 30 falls back to quest_icon_30_0 in the main slot.
					iconSpriteName = string.Format("quest_icon_{0}_0", _userTask.TaskId);
				}
				break;
			case 28:
				var index = UserService.GetIndexCompany(_userTask.TypeId1);
				if (index != null)
				{
					iconSpriteName = index.Icon;
				}
				break;
		}
		
		// The collected name is applied only if no case has already activated ImageIcon, and the
		// sprite is fitted to the ImageSize box.
		if (!string.IsNullOrEmpty(iconSpriteName) && !ImageIcon.IsActive())
		{
			ImageIcon.sprite = ViewManager.IconAtlas.GetSprite(iconSpriteName);
			ImageIcon.GetComponent<RectTransform>().SetSize(Converters.GetSpriteResize(ImageIcon.sprite, ImageSize, ImageSize));
			ImageIcon.gameObject.SetActive(true);
		}

		if (!string.IsNullOrEmpty(iconSpriteName2))
		{
			ImageIcon2.sprite = ViewManager.IconAtlas.GetSprite(iconSpriteName2);
			// The second slot keeps the sprite's native size instead of the fitted box.
			ImageIcon2.SetNativeSize();
			ImageIcon2.gameObject.SetActive(true);
		}
	}
	
	void UpdateTaskDescription()
	{
		if (_userTask == null)
		{
			return;
		}

		// The translated template has its [AMOUNT] and then its [TYPEID] placeholders filled.
		var taskTitle = UserService.GetTranslatedNewMessage(_userTask.TaskDescKey);
		if (_userTask.TaskId == 4 ||
		   _userTask.TaskId == 5)
		{
			// Tasks 4 and 5 insert FinalReachAmount with its own ToString. Task 29 uses a
			// shortened number. Tasks 6 and 26 multiply by 100 before truncating, so 0.25 becomes
			// 25. All other tasks truncate, so 12.7 becomes 12.
			taskTitle = taskTitle.Replace("[AMOUNT]", _userTask.FinalReachAmount.ToString());		
		}
		else if (_userTask.TaskId == 29)
		{
			taskTitle = taskTitle.Replace("[AMOUNT]", Converters.ShortenNumberText((long)_userTask.FinalReachAmount));
		}
		else
		{
			taskTitle = taskTitle.Replace("[AMOUNT]", (_userTask.TaskId == 6 || _userTask.TaskId == 26 ? (long)(_userTask.FinalReachAmount * 100) : (long)_userTask.FinalReachAmount).ToString());
		}

		// For tasks not listed below, typeName stays empty, so [TYPEID] is simply removed.
		var typeName = string.Empty;
		switch (_userTask.TaskId)
		{
			case 2:
			case 3:
				var investor = UserService.GetInvestor(_userTask.TypeId1);
				if (investor != null)
				{
					typeName = UserService.GetTranslatedNewMessage(investor.InvestorNameKey);
				}
				break;
			case 4:
			case 5:
			case 7:
				var playerInvestment = UserService.GetPlayerInvestment(_userTask.TypeId1);
				if (playerInvestment != null)
				{
					typeName = UserService.GetTranslatedNewMessage(playerInvestment.InvestmentName);
				}
				break;
			case 13:
			case 22:
				var trader = UserService.GetTrader(_userTask.TypeId1);
				// A missing trader gives the translated any-trader text instead of an empty name;
				// task 30 below does the same.
				typeName = trader == null ? UserService.GetTranslatedNewMessage("UI_Quest_AnyTrader") : UserService.GetTranslatedNewMessage(trader.Name);
				break;
			case 16:
			case 17:
			case 18:
				var skill = UserService.GetSkill(_userTask.TypeId1);
				if (skill != null)
				{
					typeName = UserService.GetTranslatedNewMessage(skill.Name);
				}
				break;
			case 30:
				var quTrader = UserService.GetTrader(_userTask.TypeId1);
				typeName = quTrader == null ? UserService.GetTranslatedNewMessage("UI_Quest_AnyTrader") : UserService.GetTranslatedNewMessage(quTrader.Name);
				break;

			case 19:
				var decoration = UserService.GetDecoration(_userTask.TypeId1);
				if (decoration != null)
				{
					typeName = UserService.GetTranslatedNewMessage(decoration.Name);
				}
				break;
			case 20:
				int customId = UserService.UserPlayer.IsMale() ? _userTask.TypeId1 : _userTask.TypeId2;
				var playerCustom = UserService.GetPlayerCustom(customId);
				if (playerCustom != null)
				{
					typeName = UserService.GetTranslatedNewMessage(playerCustom.ItemName);
				}
				break;
      
			case 24:
			case 25:
			case 29:
				var location = UserService.GetWorldMap(_userTask.TypeId1);
				if (location != null)
				{
					typeName = UserService.GetTranslatedNewMessage(location.LocationName);
				}
				break;
			case 28:
				var index = UserService.GetIndexCompany(_userTask.TypeId1);
				if (index != null)
				{
					typeName = UserService.GetTranslatedNewMessage(index.CompanyName);
				}
				break;
			case 36:
				// Task 36 inserts the raw number, so TypeId1 5 becomes "5".
				typeName = _userTask.TypeId1.ToString();
				break;
		}

		TextTaskTitle.text = taskTitle.Replace("[TYPEID]", typeName);

		// Tasks not listed below show no progress text.
		var taskDetail = string.Empty;
		switch (_userTask.TaskId)
		{
			case 1:
			case 2:
			case 3:
			case 8:
			case 9:
			case 10:
			case 11:
			case 12:
			case 13:
			case 14:
			case 15:
			case 16:
			case 18:
			case 21:
			case 22:
			case 23:
			case 27:
			case 30:
			case 31:
			case 32:
			case 33:
			case 34:
			case 35:
			case 36:
				// Both values are cast to int, so 2.9 of 5 shows as 2/5.
				taskDetail = string.Format("{0}/{1}", (int)_userTask.TotalAmount, (int)_userTask.FinalReachAmount);
				break;
			case 24:
			case 29:
				// Large values are shortened on both sides of the slash.
				taskDetail = Converters.ShortenNumberText((long)_userTask.TotalAmount) + "/" + Converters.ShortenNumberText((long)_userTask.FinalReachAmount);
				break;
		}

		TextTaskDetail.text = taskDetail;
       
		// A finished row shows both finish images and hides Go. Otherwise Go appears only for the
		// listed tasks, and ImageFinishBg shows in its place for all other tasks.
		if (_userTask.TaskState == TaskState.Finished)
		{
			ImageFinish.gameObject.SetActive(true);
			ImageFinishBg.gameObject.SetActive(true);
			BtnGo.gameObject.SetActive(false);
		}
		else
		{
			var goActive = true;

			switch (_userTask.TaskId)
			{
				case 4:
				case 5:
				case 7:
				case 11:
				case 12:
				case 17:
				case 18:
				case 19:
				case 20:
				case 25:
				case 28:
					break;
				default:
					goActive = false;
					break;
			}

			BtnGo.gameObject.SetActive(goActive);
			ImageFinishBg.gameObject.SetActive(!goActive);
			ImageFinish.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only the references are cleared; the images and texts keep showing the last task until Init
	/// runs again.
	/// </summary>
	public void ResetElement()
	{
		_userTask = null;
		_cb = null;
	}

	public void OnBtnGoClick()
	{
		// A click before Init or after ResetElement does nothing.
		if (_cb != null && _userTask != null)
		{
			_cb(_userTask);
		}
	}
}
