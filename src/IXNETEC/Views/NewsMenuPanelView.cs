/*
 * Builds the news list panel. Init destroys the previous element views and creates one for each
 * news record valid for the current world map, newest first. It then sets each element's height
 * after a forced canvas update. Close releases the elements' subscriptions but leaves the elements
 * in place until the next Init.
 */
using Melsatra;
using IXNETEC.Business;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Melsatra.AdsService;

namespace IXNETEC.Views
{
    public class NewsMenuPanelView : BasePanelView
    {
        public LayoutGroup NewsElementGrid;
        public GameObject NewsElementPrefab;

        public void Init()
        {
            // Each old element is disposed before its object is destroyed; on the first call List
            // is still the empty initial list.
            foreach (var i in List)
            {
                i.Dispose();
                Destroy(i.gameObject);
            }

            List = UserService.UserNewsRecordList.Where(x => x.News != null && UserService.IsCorrectWorldMapNew(x.News))
                .OrderByDescending(x => x.PublishGameTime)
                .Select(x => CreateElementView(x)).ToList();

            // Forcing the canvas update lets each element read its text's laid-out height.
            Canvas.ForceUpdateCanvases();
            foreach (var i in List)
            {
                i.UpdateLayoutElement();
            }

            UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            foreach (var i in List)
            {
                i.UpdateTranslateText();
            }
        }

        public NewsElementView CreateElementView(UserNewsRecord userNewsRecord)
        {
            GameObject go = Instantiate(NewsElementPrefab);
            go.transform.SetParent(NewsElementGrid.transform);
            go.transform.localScale = Vector3.one;
            var element = go.GetComponent<NewsElementView>();
            element.Init(userNewsRecord);
            return element;
        }

        public void OnCloseButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            Close();
        }

        public List<NewsElementView> List = new List<NewsElementView>();

        public override void Close(bool transition = true)
        {
            foreach (var i in List)
            {
                // Only subscriptions are cleared here; the objects remain until the next Init
                // destroys them.
                i.ClearDisposables();
            }
            base.Close(transition);
        }
    }
}
