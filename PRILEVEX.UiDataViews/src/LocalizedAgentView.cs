/*
 * Adds a localized state caption to an agent view. The text comes from the communication state
 * whenever that is not Online, and from the agent's State when it is. Callers must set
 * Localization before reading the caption; ScriptIgnore keeps it out of serialized output.
 */
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.Localization;
using PRILEVEX.DataLayer.Schema.Types;

using System.Web.Script.Serialization;

namespace PRILEVEX.UiDataViews
{
    namespace LocalizedDataSnapshot
    {

        public class LocalizedAgentView : AgentView, ILocalized
        {
            public LocalizedAgentView() : base(null) { }
            public string StateCaptionLocalized
            {
                get
                {
                    if (CommunicationState != CommunicationState.Online)
                    {
                        return Localization.FromKey(CommunicationState);
                    }
                    else
                    {
                        return Localization.FromKey(State);
                    }
                }
            }
            [ScriptIgnore]
            public ILocalization Localization { get; set; }
        }
    }
}
