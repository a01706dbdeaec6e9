/*
 * Exposes a widget's settings as display strings for script serialization. Each of the five
 * permission flags gets two views: a plain ToString of the raw value, and an Editable text that
 * picks the localized editable or non-editable label from the matching Bool property. Availability
 * state is localized by key, while the defaults and the download authentication mode are only
 * converted with ToString. All localized members read Localization, which callers set before
 * serializing and which ScriptIgnore leaves out.
 */
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Localization;
using PRILEVEX.DataLayer.Schema.Types;
using System.Web.Script.Serialization;

namespace PRILEVEX.UiDataViews
{
    namespace LocalizedDataSnapshot
    {
        public class LocalizedWidget  : Widget, ILocalized
        {
            [ScriptIgnore]
            public ILocalization Localization { get; set; }

            /// <summary>
            /// These two labels are private, so JavaScriptSerializer, which serializes only public
            /// properties, leaves them out while the Editable properties below reuse them.
            /// </summary>
            private string EditableText { get { return Localization.Widget.EditableField ; } }
            private string NotEditableText { get { return Localization.Widget.NonEditableFiled; } }

            public string AvailabilityStateString { get { return Localization.FromKey(AvailabilityState); } }
            /// <summary>
            /// These ToString values show the raw setting with no localization; the Editable
            /// properties decide from the separate Bool properties instead.
            /// </summary>
            public string CanChangeExpireDurationString { get { return CanChangeExpireDuration.ToString(); } }
            public string CanChangeMaxDownloadsString { get { return CanChangeMaxDownloads.ToString(); } }
            public string CanChangeUploadSuccessString { get { return CanChangeUploadSuccess.ToString(); } }
            public string CanChangeUploadFailureString { get { return CanChangeUploadFailure.ToString(); } }
            public string CanChangeDownloadNoticeString { get { return CanChangeDownloadNotice.ToString(); } }
            /// <summary>
            /// For example, when CanChangeExpireDurationBool is true this returns the localized
            /// editable label, and otherwise the non-editable one; the four properties below follow
            /// the same pattern for their own flags.
            /// </summary>
            public string CanChangeExpireDurationEditable
            {
                get
                {
                    if (this.CanChangeExpireDurationBool)
                    {
                        return EditableText;
                    }
                    else
                    {
                        return NotEditableText;
                    }
                }
            }
            public string CanChangeMaxDownloadsEditable
            {
                get
                {
                    if (this.CanChangeMaxDownloadsBool)
                    {
                        return EditableText;
                    }
                    else
                    {
                        return NotEditableText;
                    }
                }
            }
            public string CanChangeUploadSuccessEditable
            {
                get
                {
                    if (this.CanChangeUploadSuccessBool)
                    {
                        return EditableText;
                    }
                    else
                    {
                        return NotEditableText;
                    }
                }
            }
            public string CanChangeUploadFailureEditable
            {
                get
                {
                    if (this.CanChangeUploadFailureBool)
                    {
                        return EditableText;
                    }
                    else
                    {
                        return NotEditableText;
                    }
                }
            }
            public string CanChangeDownloadNoticeEditable
            {
                get
                {
                    if (this.CanChangeDownloadNoticeBool)
                    {
                        return EditableText;
                    }
                    else
                    {
                        return NotEditableText;
                    }
                }
            }
            /// <summary>
            /// The defaults and the authentication mode are converted with ToString only, not
            /// looked up in Localization.
            /// </summary>
            public string DefaultUploadSuccessString { get { return DefaultUploadSuccess.ToString(); } }
            public string DefaultUploadFailureString { get { return DefaultUploadFailure.ToString(); } }
            public string DefaultDownloadNoticeString { get { return DefaultDownloadNotice.ToString(); } }
            public string DownloadAuthenticationModeString { get { return DownloadAuthenticationMode.ToString(); } }
        }
    }
}
