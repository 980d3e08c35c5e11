/*
 * Fills the world info panel from a UserWorldMap: the investor's idle animation, dialog, flag and
 * name, difficulty, demo image, key status, key target, and feature texts. Translated strings come
 * from UserService, and sprites from the view manager's atlases.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using IXNETEC.Business;
using IXNETEC.Services;
using IXNETEC.Managers;

public class WorldInfoPanelView : IXNETEC.Views.BasePanelView
{
    public ImageCharaterAnimator InvestorAnimation;
    public Text DialogText;

    public Image ImageFlag;
    public Text TextWorldName;

    public Image ImageDifficultyEasy;
    public Image ImageDifficultyMedium;
    public Image ImageDifficultyHard;

    public Image ImageWorldDemo;

    public Image ImageKey;
    public Image ImageTick;
    public Text TextReachTarget;

    public Text TextFeatureTitle;
    public Text TextFeatureDesc;

    const string ReachStr = "UI_WorldInfo_ReachAsset";

    private UserWorldMap _userWorldMap;

    public void Init(UserWorldMap uwm)
    {
        _userWorldMap = uwm;

        var investorId = UserService.GetWorldInfoInvestorId(_userWorldMap.WorldMapId);

        var idleHead = UserService.GetInvestorAnimationSpriteName(investorId, true);
        var idleBody = UserService.GetInvestorAnimationSpriteName(investorId, false);
        // The head and body names are mapped frame by frame to MapAtlas sprites, so the arrays
        // keep the order of the names.
        Sprite[] idleHeadSprites = new Sprite[idleHead.Length];
        for (int i=0; i < idleHead.Length; i++)
        {
            idleHeadSprites[i] = ViewManager.MapAtlas.GetSprite(idleHead[i]);
        }
        Sprite[] idleBodySprites = new Sprite[idleBody.Length];
        for (int i=0; i < idleBody.Length; i++)
        {
            idleBodySprites[i] = ViewManager.MapAtlas.GetSprite(idleBody[i]);
        }
        var baseAnim = "idle";
        var animInfo = InvestorAnimation.GetAnimationInfo(baseAnim);
        // The frames are assigned to the "head" and "body" parts of the idle animation.
        // UpdateSprite runs before Play so playback starts with the new frames.
        animInfo.AssignSprite("body", "head", idleHeadSprites);
        animInfo.AssignSprite("body", "body", idleBodySprites);
        InvestorAnimation.UpdateSprite();
        InvestorAnimation.Play(baseAnim, true);

        DialogText.text = UserService.GetTranslatedNewMessage(_userWorldMap.WorldMap.InfoInvestorDialog);

        ImageFlag.sprite = ViewManager.UIAtlas.GetSprite(_userWorldMap.WorldMap.WorldIconSpriteName);
        TextWorldName.text = UserService.GetTranslatedNewMessage(_userWorldMap.WorldMap.LocationName);

        // Each image is shown only when its matching check on the world map is true.
        ImageDifficultyEasy.gameObject.SetActive(_userWorldMap.WorldMap.IsEasy());
        ImageDifficultyMedium.gameObject.SetActive(_userWorldMap.WorldMap.IsMedium());
        ImageDifficultyHard.gameObject.SetActive(_userWorldMap.WorldMap.IsHard());

        // The demo sprite name uses the lowercased Location. For example, "Paris" gives
        // panel_world_info_paris.
        var demoSprite = string.Format("panel_world_info_{0}", _userWorldMap.WorldMap.Location.ToLower());
        ImageWorldDemo.sprite = ViewManager.UIAtlas.GetSprite(demoSprite);

        // The key and the tick both show only once the key is earned.
        ImageKey.gameObject.SetActive(_userWorldMap.IsKeyEarned);
        ImageTick.gameObject.SetActive(_userWorldMap.IsKeyEarned);

        var targetStr = UserService.GetTranslatedNewMessage(ReachStr);
        // The [AMOUNT] token is replaced with the shortened GainKeyTarget.
        targetStr = targetStr.Replace("[AMOUNT]", Converters.ShortenNumberText(_userWorldMap.WorldMap.GainKeyTarget));

        TextReachTarget.text = targetStr;

        TextFeatureTitle.text = UserService.GetTranslatedNewMessage(_userWorldMap.WorldMap.InfoFeatureTitle);
        TextFeatureDesc.text = UserService.GetTranslatedNewMessage(_userWorldMap.WorldMap.InfoFeatureDescription);

        // Runs last, after the direct texts are set, to apply the translated static labels and
        // language fonts.
        UpdateTranslateText();
    }

    public void BtnCloseClick()
    {
        // Stops the animation before closing the panel.
        InvestorAnimation.Stop();
        Close();
    }

    public override void Close(bool transition = true)
    {
        base.Close(transition);
    }

}
