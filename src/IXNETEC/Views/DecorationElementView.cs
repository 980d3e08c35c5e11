/*
 * Shows the decoration placed in one decoration slot and lets the player switch it. Init stores
 * the slot, subscribes to changes of its DecorationId and runs the change handler once, then
 * refreshes the translated text. The handler toggles the empty and filled containers, loads the
 * sprite with a fallback name, and fills the name, the description and the slot type label. The
 * switch button opens the decoration switch menu for this slot.
 */
using Melsatra;
using UnityEngine;
using UnityEngine.UI;
using IXNETEC.Business;

namespace IXNETEC.Views
{
    public class DecorationElementView : BaseElementView
    {
        public UserDecorationType UserDecorationType { get; set; }

        public Image DecorationImage;
        public Text DecorationNameText;
        public Text DecorationDescriptionText;
        public Text DecorationTypeText;
        public GameObject EmptyContainer;
        public GameObject DecorationContainer;

        public void Init(UserDecorationType userDecorationType)
        {
            this.UpdateScrollRect();
            this.UserDecorationType = userDecorationType;
            // UserDecorationType must be assigned before this call, because Resubscribe reads it
            // both to subscribe and to render.
            this.Resubscribe();
            this.UpdateTranslateText();
        }

        public override void UpdateTranslateText()
        {
            base.UpdateTranslateText();
            // After a language change, the name and description are filled again from the current
            // decoration.
            UpdateDecorationNameAndDescription();    
        }
		
        public void Resubscribe()
        {
            // The subscription is kept in the view's disposables. The direct call afterwards makes
            // the view match the current value without waiting for a change.
            AddDisposable(this.UserDecorationType.Subscribe(() => this.UserDecorationType.DecorationId, OnDecorationIdChanged));
            OnDecorationIdChanged();
        }
		
        public void OnDecorationIdChanged()
        {
            this.EmptyContainer.SetActive(this.UserDecorationType.Decoration == null);
            this.DecorationContainer.SetActive(this.UserDecorationType.Decoration != null);
            if(this.UserDecorationType.Decoration != null)
            {
                var spriteName = this.UserDecorationType.Decoration.GetDisplayImageName();
                var sprite = ViewManager.MapAtlas.GetSprite(spriteName);
                // When the default display sprite isn't in the map atlas, the name from
                // GetDisplayImageName(true) is tried instead. If that also misses, the image gets
                // a null sprite.
                if (sprite == null)
                {
                    spriteName = this.UserDecorationType.Decoration.GetDisplayImageName(true);
                    sprite = ViewManager.MapAtlas.GetSprite(spriteName);
                }
                this.DecorationImage.sprite = sprite;
                DecorationImage.GetComponent<RectTransform>().SetSize(Converters.GetSpriteResize(DecorationImage.sprite, 24, 24));
                this.UpdateDecorationNameAndDescription();
            }
            // The type label is set even for an empty slot.
            this.DecorationTypeText.text = UserService.GetTranslatedNewMessage(DecorationType.GetDecorationTypeKey(UserDecorationType.DecorationType));
        }

        private void UpdateDecorationNameAndDescription()
        {
            // An empty slot keeps whatever name and description text it last showed.
            if (this.UserDecorationType.Decoration != null)
            {
                this.DecorationNameText.text = UserService.GetTranslatedNewMessage(this.UserDecorationType.Decoration.Name);
                this.DecorationDescriptionText.text = UserService.GetDecorationDescription(UserDecorationType.Decoration);    
            }
        }
		
        public void OnSwitchButtonClick()
        {
            SoundManager.PlayButtonGeneral();
            // The menu is shown first and then initialised with this element's slot.
            ViewManager.SwitchDecorationMenuPanelView.Show();
            ViewManager.SwitchDecorationMenuPanelView.Init(UserDecorationType);
        }
    }
}
