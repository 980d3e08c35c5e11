/*
 * Handles first-run player setup: name entry and a male or female choice. Confirm is offered only
 * once both are given. On confirm, the name is checked against a list of blocked words read from a
 * text asset; a hit shows a warning and stops. Otherwise the game is started with the name and a
 * gender-dependent value, and the intro tutorial begins. The selected gender is kept only as which
 * highlight is active, and Update spins that option's background.
 */
using System;
using IXNETEC.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class InitGamePanelView : BasePanelView
    {
        public InputField PlayerNameText;
        public Button MaleButton;
        public Button FemaleButton;
        public GameObject MaleHighlight;
        public GameObject FemaleHighlight;
        public Button ConfirmButton;
        public GameObject ConfirmBlock;
        public GameObject MaleRotateBg;
        public GameObject FemaleRotateBg;
        public TextAsset m_TextAsset;
        public GameObject m_Warning;
        /// <summary>
        /// Filled in Init by splitting m_TextAsset on the '、' character; entries may carry spaces
        /// or be empty.
        /// </summary>
        private string[] m_WaringTexts;
        /// <summary>
        /// Resets both gender buttons to unselected and focuses the name field. It also loads the
        /// blocked word list and hides the warning whenever the name is edited.
        /// </summary>
        public void Init()
        {
            MaleButton.gameObject.SetActive(true);
            MaleHighlight.SetActive(false);
            FemaleButton.gameObject.SetActive(true);
            FemaleHighlight.SetActive(false);
            EventSystem.current.SetSelectedGameObject(PlayerNameText.gameObject, null);
            m_Warning.SetActive(false);
            UpdateTranslateText();
            m_WaringTexts = m_TextAsset.text.Split('、');
            Debug.Log(m_WaringTexts.Length+ "-------------11111111111111111111");
            PlayerNameText.onValueChange.AddListener(OnValueChange);
        }
        private void OnValueChange(string arg0)
        {
            m_Warning.SetActive(false);
        }

        public void OnPlayerNameChanged()
        {
            UpdateCanConfirm();
            TapjoyManager.TrackEvent("tutorial_step_003_name");
        }

        public void OnMaleButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            MaleButton.gameObject.SetActive(false);
            MaleHighlight.SetActive(true);
            FemaleButton.gameObject.SetActive(true);
            FemaleHighlight.SetActive(false);
            UpdateCanConfirm();
            TapjoyManager.TrackEvent("tutorial_step_004_male");
        }

        public void OnFemaleButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            MaleButton.gameObject.SetActive(true);
            MaleHighlight.SetActive(false);
            FemaleButton.gameObject.SetActive(false);
            FemaleHighlight.SetActive(true);            
            UpdateCanConfirm();
            TapjoyManager.TrackEvent("tutorial_step_004_female");
        }

        /// <summary>
        /// Confirm is allowed only with a non-empty name and a chosen gender, and ConfirmBlock is
        /// shown exactly when it is not.
        /// </summary>
        public void UpdateCanConfirm()
        {
            var canConfirm = true;
            if (string.IsNullOrEmpty(PlayerNameText.text))
            {
                canConfirm = false;
            }

            if (!MaleHighlight.activeSelf && !FemaleHighlight.activeSelf)
            {
                canConfirm = false;
            }

            ConfirmButton.gameObject.SetActive(canConfirm);
            ConfirmBlock.SetActive(!canConfirm);
        }

        public void OnConfirmButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // Entries are trimmed, and empty ones are skipped, since every name contains the empty
            // string. The first blocked word found anywhere in the name shows the warning and
            // cancels the confirm.
            for (int i = 0; i < m_WaringTexts.Length; i++)
            {
                string warningText = m_WaringTexts[i].Trim();
                if (!string.IsNullOrEmpty(warningText))
                {
                    if (PlayerNameText.text.Contains(warningText))
                    {
                        m_Warning.SetActive(true);
                        Debug.Log("敏感词为：" + warningText);
                        return;
                    }
                }
            }
            // The active male highlight selects 101; otherwise 201 is passed.
            UserService.InitGame(PlayerNameText.text, MaleHighlight.activeSelf ? 101 : 201);
            UserService.CheckStartTutorial("IntroDialog");
            Close();
            TapjoyManager.TrackEvent("tutorial_step_005_tapstarttrading");
        }

        /// <summary>
        /// Spins the selected option's background by one degree each frame, so the speed depends on
        /// frame rate.
        /// </summary>
        public void Update()
        {
            if (MaleHighlight.gameObject.activeSelf)
            {
                MaleRotateBg.transform.localEulerAngles = new Vector3(0, 0, MaleRotateBg.transform.localEulerAngles.z - 1);    
            }
            
            if (FemaleHighlight.activeSelf)
            {
                FemaleRotateBg.transform.localEulerAngles = new Vector3(0, 0, FemaleRotateBg.transform.localEulerAngles.z - 1);
            }
        }
    }

}
