/*
 * Lists the player's achievements as rows in a grid. Init builds the rows on the first call only.
 * Later calls re-subscribe the existing rows, because Close cleared their subscriptions. Changes
 * to the user's gems are forwarded to every row. Close ends the rows' subscriptions before the
 * base class disposes the panel's own.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using IXNETEC.Business;
using IXNETEC.Services;
using Melsatra;
using IXNETEC.Managers;

namespace IXNETEC.Views
{
	public class AchievementMenuPanelView : BasePanelView
	{
        public LayoutGroup AchievementElementGrid;
        public GameObject AchievementElementPrefab;
	    public Button SocialAchievementButton;
	    public Text SocialAchievementText;
        public List<UserAchievement> UserAchievementList { get; set; }

	    public List<AchievementElementView> List = new List<AchievementElementView>();

	    bool _inited = false;

	    public void Init()
        {
            // The social button is only ever hidden here, never shown again, so it stays hidden
            // for the rest of the panel's life.
            if (!SC.Resolve<SocialService>().Inited)
            {
                SocialAchievementButton.gameObject.SetActive(false);
            }

	        if (!_inited)
	        {
	            _inited = true;
                UserAchievementList = UserService.UserAchievementList;
                // The filter keeps every achievement for users for whom IsOldUserBefore1_3_0 is
                // true. For everyone else it keeps only achievements marked NewPlayerOnly.
                List = UserAchievementList.Where(x => (x.Achievement.NewPlayerOnly && !UserService.IsOldUserBefore1_3_0()) || UserService.IsOldUserBefore1_3_0()).Select(x => CreateElementView(x)).ToList();
            }
            else
	        {
	            foreach (var e in List)
	            {
	                // Restores the Rating and Amount subscriptions that Close removed, and
	                // refreshes each row.
	                e.Resubscribe();
	            }
            }

	        // and also Resubscribe
	        AddDisposable(PropertyWeakSubscription.Subscribe(UserService.UserData, () => UserService.UserData.UserGem, OnUserGemChanged));
            
            UpdateTranslateText();
        }

	    public override void UpdateTranslateText()
	    {
	        base.UpdateTranslateText();

            SocialAchievementText.text = UserService.GetTranslatedNewMessage("UI_Achievement_AndroidAchievement");

            foreach (var v in List)
	        {
                v.UpdateTranslateText();
	        }
	    }

	    /// <summary>
	    /// SetParent keeps world position by default, which can change the local scale. Resetting
	    /// localScale to one keeps the prefab at its authored size inside the grid.
	    /// </summary>
	    public AchievementElementView CreateElementView(UserAchievement userAchievement)
        {
            var elementGameObject = GameObject.Instantiate(AchievementElementPrefab);
            elementGameObject.transform.SetParent(AchievementElementGrid.transform);
            elementGameObject.transform.localScale = Vector3.one;
            var elementView = elementGameObject.GetComponent<AchievementElementView>();
            elementView.Init(userAchievement);
	        return elementView;
	    }

	    public void OnUserGemChanged()
	    {
	        foreach (var e in List)
	        {
                e.OnUserGemChanged();
            }
	    }

	    public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }

	    public void OnSocialAchievementButtonClick()
	    {
	        Debug.Log("open game center achievement");
	        SC.Resolve<SocialService>().ShowAchievements();
        }

	    public override void Close(bool transition = true)
	    {
	        // The rows are not destroyed, only unsubscribed. A later Init reuses them through
	        // Resubscribe.
	        foreach (var e in List)
	        {
	            e.ClearDisposables();
	        }

	        base.Close(transition);
	    }
	}
}
