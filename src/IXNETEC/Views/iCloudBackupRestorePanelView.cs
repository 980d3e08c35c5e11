/*
 * Shows a cloud-restore prompt whose four texts come from per-language string tables held in the
 * class itself. Init stores the answer callback, picks a language from the saved language_setting
 * preference or else from the device's system language, and fills the title, description and both
 * button labels. The two buttons report false or true to that callback, while Show and Close only
 * switch the GameObject on and off.
 */
using System;
using System.Collections.Generic;
using static IXNETEC.Business.Translation;
using UnityEngine;
using UnityEngine.UI;

namespace IXNETEC.Views
{
    public class iCloudBackupRestorePanelView : MonoBehaviour
    {
        public Text TextTitle;
        public Text TextDesc;
        public Text TextNoThanks;
        public Text TextRestore;
        /// <summary>
        /// Set by Init and read by both buttons; if Init has not run it is null and the buttons do
        /// nothing.
        /// </summary>
        private Action<bool> _panelCB;
        /// <summary>
        /// Each of the four tables holds the same seven Language keys, and Init indexes them
        /// directly, so a Language with no entry makes the lookup throw KeyNotFoundException.
        /// </summary>
        private Dictionary<Language, string> CloudActionPanelText1 = new Dictionary<Language, string>()
        {
            {Language.en, "Cloud Restore"},
            {Language.zhtw, "復原遊戲記錄"},
            {Language.zhcn, "复原游戏记录"},
            {Language.fr, "Restaurer le cloud"},
            {Language.ptbr, "Restaurar da nuvem"},
            {Language.jp, "クラウド復元"},
            {Language.kr, "클라우드 복원"},
        };
        private Dictionary<Language, string> CloudActionPanelText2 = new Dictionary<Language, string>()
        {
            {Language.en, "We have detected a uploaded cloud version of the game, use that saved file?"},
            {Language.zhtw, "我們找到你有上傳了的遊戲記錄, 是否使用?"},
            {Language.zhcn, "我们找到你有上传了的游戏记录, 是否使用?"},
            {Language.fr, "Nous avons détecté une version du jeu dans le cloud, utiliser ce fichier sauvegardé\u00A0?"},
            {Language.ptbr, "Nós detectamos uma versão do jogo na nuvem, quer usar esse arquivo salvo?"},
            {Language.jp, "クラウドにアップロードされているセーブデータを 発見しました。そのセーブファイルを使いますか？"},
            {Language.kr, "업로드된 클라우드 버전이 발견되었습니다. 해당 저장 파일을 사용하시겠습니까?"},
        };

        private Dictionary<Language, string> CloudRejectText = new Dictionary<Language, string>()
        {
            {Language.en, "No Thanks"},
            {Language.zhtw, "不用了"},
            {Language.zhcn, "不用了"},
            {Language.fr, "Non, merci"},
            {Language.ptbr, "Não, obrigado"},
            {Language.jp, "見ないよ"},
            {Language.kr, "싫어요"},
        };

        private Dictionary<Language, string> CloudRestoreText = new Dictionary<Language, string>()
        {
            {Language.en, "Restore"},
            {Language.zhtw, "使用"},
            {Language.zhcn, "使用"},
            {Language.fr, "Restaurer"},
            {Language.ptbr, "Restaurar"},
            {Language.jp, "復元"},
            {Language.kr, "복원"},
        };

        public void Init(Action<bool> cb)
        {
            _panelCB = cb;
            // English is the fallback when no preference is saved and the system language matches
            // none of the six branches below, so a German device, for example, gets the en texts.
            var lan = Language.en;

            if (!PlayerPrefs.HasKey("language_setting"))
            {
                if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
                {
                    lan = Language.zhtw;
                }
                else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
                {
                    lan = Language.zhcn;
                }
                else if (Application.systemLanguage == SystemLanguage.Japanese)
                {
                    lan = Language.jp;
                }
                else if (Application.systemLanguage == SystemLanguage.French)
                {
                    lan = Language.fr;
                }
                else if (Application.systemLanguage == SystemLanguage.Portuguese)
                {
                    lan = Language.ptbr;
                }
                else if (Application.systemLanguage == SystemLanguage.Korean)
                {
                    lan = Language.kr;
                }
            }
            else
            {
                // The stored int is cast to Language as is, so it must match a member that has an
                // entry in all four tables, or the lookups below throw.
                lan = (Language) PlayerPrefs.GetInt("language_setting");
            }

            TextTitle.text = CloudActionPanelText1[lan];
            TextDesc.text = CloudActionPanelText2[lan];
            TextNoThanks.text = CloudRejectText[lan];
            TextRestore.text = CloudRestoreText[lan];
        }

        /// <summary>
        /// Neither button hides the panel itself; it is hidden only through Close.
        /// </summary>
        public void OnBtnNoThanksClick()
        {
            if (_panelCB != null)
            {
                _panelCB(false);
            }
        }

        public void OnBtnRestoreClick()
        {
            if (_panelCB != null)
            {
                _panelCB(true);
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
