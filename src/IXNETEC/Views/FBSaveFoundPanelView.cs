/*
 * Lets the player choose between a server save and the current local save. Picking either element
 * hides this panel and opens the restore confirmation, and declining there brings this panel back.
 * Confirming the local save closes the panel. Confirming the server save offers the store when the
 * save's major or minor version is newer than the app; otherwise it quits the game, restores the
 * cloud data and reloads the main scene. Close reactivates the object and then runs the Init
 * callback.
 */
using System;
using System.Collections.Generic;
using Melsatra;
using UnityEngine.SceneManagement;

namespace IXNETEC.Views
{
    public class FBSaveFoundPanelView : BasePanelView
    {
        public FBSaveElementView ServerSave;
        public FBSaveElementView CurrentSave;

        private Services.FBSaveDataInfo _data;
        private Action _cb;

        public void Init(Services.FBSaveDataInfo data, Action cb)
        {
            _cb = cb;
            _data = data;

            // Both elements share ElementCB, and the flag they report tells which save was picked.
            ServerSave.Init(data, ElementCB);
            CurrentSave.Init(null, ElementCB);

            UpdateTranslateText();
        }

        private void ElementCB(bool isServerSave)
        {
            SoundManager.PlayButtonGeneral();
            // Hidden rather than closed, so it can reappear when the restore is declined or the
            // download offer is taken.
            gameObject.SetActive(false);
            ViewManager.FBRestoreSavePanelView.Show();
            ViewManager.FBRestoreSavePanelView.Init(_data, isServerSave, (restore) =>
            {
                if (restore)
                {
                    if (isServerSave)
                    {
                        IList<int> currentVersion = IXNETECApplicationDetails.CurrentDetails.GetApplicationVersion();
                        IList<int> availableVersion = ApplicationDetails.GetApplicationVersion(_data.Version);
                        // Only the major and minor parts are compared. App 1.4 against save 1.5
                        // blocks the restore, while app 1.5 against save 1.5.3 allows it.
                        if (currentVersion[0] < availableVersion[0]
                            || (currentVersion[0] == availableVersion[0] && currentVersion[1] < availableVersion[1]))
                        {
                            ViewManager.YesNoAlertPanelView.Show();
                            ViewManager.YesNoAlertPanelView.Init(UserService.GetTranslatedNewMessage("UI_FB_SaveVersionNotMatchText"), UserService.GetTranslatedNewMessage("UI_FB_DownloadText"), UserService.GetTranslatedNewMessage("UI_FB_NoThanks"),
                                (yes) =>
                                {
                                    if (yes)
                                    {
                                        // Accepting the download shows this panel again before
                                        // opening the store. Refusing closes it and runs the
                                        // callback.
                                        gameObject.SetActive(true);
                                        Common.GoToStorePage();
                                    }
                                    else
                                    {
                                        Close();
                                    }
                                });
                        }
                        else
                        {
                            // Quits the running game, writes the server data to user.gamedata, and
                            // then loads MainScene, which starts from the restored file.
                            UnityEngine.GameObject.Find("ProjectRoot").GetComponent<ProjectRoot>().QuitGame();
                            CommonCloudFunction.RestoreDataFromCloud(_data.Data, "user.gamedata");
                            SceneManager.LoadScene("MainScene");
                        }
                    }
                    else
                    {
                        Close();
                    }
                }
                else
                {
                    gameObject.SetActive(true);
                }
            });
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();

            ServerSave.UpdateTranslateText();
            CurrentSave.UpdateTranslateText();
        }

        public override void Close(bool dispose = true)
        {
            // The object is reactivated first, since ElementCB may have hidden it, and then the
            // base close runs.
            gameObject.SetActive(true);
            base.Close(dispose);

            if (_cb != null)
            {
                _cb();
            }
        }
    }
}
