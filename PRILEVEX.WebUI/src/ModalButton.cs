/*
 * Holds the settings of one button as public fields, which the Micro and MftHelper button helpers
 * receive. The constructor fills every field and supplies a caption when none is given. IsSubmit
 * reports only Save buttons as submit buttons.
 */
using PRILEVEX.Localization;

namespace PRILEVEX.WebUI
{
    public class ModalButton
    {
        public ModalButtonType Type;
        public ModalButtonColor Color;
        public string Caption;
        public string Name;
        public string Title;
        public string ConfirmMessage;
        public string InnerHtml;
        public string Css;
        public string ValueOverride;
        public string OnClickOverride;
        public string OnBeforeClick;

        public bool IsSubmit()
        {
            return Type == ModalButtonType.Save;
        }

        public ModalButton(ModalButtonType type, string caption = null, ModalButtonColor color = ModalButtonColor.Default,
            string name = null, string title = null, string confirmMessage = null, string innerHtml = null, string css = null,
            string valueOverride = null, string onClickOverride = null, ILocalization resource = null, string onBeforeClick = null)
        {
            Type = type;
            Color = color;
            // An explicit caption wins, otherwise resource.FromKey(type) is used. Without a
            // resource, the caption is a bracketed placeholder such as "[missing resource for
            // button Save]", so a missing translation is visible on the page.
            Caption = caption ?? (resource != null ? resource.FromKey(type) : "[missing resource for button " + type + "]");            
            Name = name;
            Title = title;
            ConfirmMessage = confirmMessage;
            InnerHtml = innerHtml;
            Css = css;
            ValueOverride = valueOverride;
            OnClickOverride = onClickOverride;
            OnBeforeClick = onBeforeClick;

            // Default resolves at construction: Cancel becomes secondary and every other type primary,
            // so Color is never left as Default.
            if (Color == ModalButtonColor.Default)
            {
                Color = Type == ModalButtonType.Cancel ? ModalButtonColor.secondary : ModalButtonColor.primary;
            }
        }
    }
}
