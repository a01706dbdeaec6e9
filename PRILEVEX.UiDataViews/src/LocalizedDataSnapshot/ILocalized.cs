/*
 * Objects carrying a localization, which JavaScriptSerializer leaves out when serializing.
 */
using System.Web.Script.Serialization;
using PRILEVEX.Localization;

namespace PRILEVEX.UiDataViews.LocalizedDataSnapshot
{
    public interface ILocalized
    {
        [ScriptIgnore]
        ILocalization Localization { get; set; }
    }
}
