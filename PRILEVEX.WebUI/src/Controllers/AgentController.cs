/*
 * Serves the agent management page: two grids of Exchange-type agents and the commands that change
 * an agent's lifecycle through a remote contract client. Connect, Disconnect, Register, Unregister
 * and Contact all go through ChangeExchangeAgentState. Each passes a permission test on the
 * agent's view, an operation on the client, and an optional AgentState to store when that
 * operation succeeds. The shared method pings the agent first, records its communication state,
 * runs the operation and saves the agent. Outcomes go back as an empty AJAX result carrying an
 * optional error message, not as an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using PRILEVEX.AgentClient;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using PRILEVEX.UiDataViews;
using PRILEVEX.Util;
using ObdeRen.LoggingAndExceptions;
using Telerik.Web.Mvc;

namespace PRILEVEX.WebUI.Controllers
{
    [CustomAuthorize]
    public class AgentController : ControllerWithUser
    {
        public ActionResult Index()
        {
            // The license properties are passed to the Index view through ViewData.
            ViewData["license"] = Provider.ConfigProvider.GetLicenseConfig<AgentLicense>().Properties;
            return View("Index");
        }

        [HttpPost]
        public ActionResult Connect(int id)
        {
            // The base file URL and company alias are read from configuration and passed to
            // ConnectToMailServer. The permission test accepts CanConnect or CanReconnect, so the
            // same command also serves reconnects.
            var fileUrl = Provider.ConfigProvider.GetBaseFileUrl();
            Context.Trace("Connect agent fileurl=" + fileUrl);
            var company = Provider.ConfigProvider.GetByPropertyName(ConfigEntries.CompanyAlias).PropertyValue;

            return ChangeExchangeAgentState(id,
                                            agent => agent.CanConnect || agent.CanReconnect,
                                            contract => contract.ConnectToMailServer(company, fileUrl), AgentState.Connected);
        }

        [HttpPost]
        public ActionResult Disconnect(int id)
        {
            return ChangeExchangeAgentState(id,
                                            agent => agent.CanDisconnect,
                                            axe => axe.DisconnectFromMailServer(), AgentState.Disconnected);
        }

        [HttpPost]
        public ActionResult Reconnect(int id)
        {
            // Reconnect adds no logic of its own, which is why Connect's permission test also
            // admits CanReconnect.
            return Connect(id);
        }

        [HttpPost]
        public ActionResult Unregister(int id)
        {
            return ChangeExchangeAgentState(id,
                                            agent => agent.CanUnregister,
                                            contract => contract.UnregisterAgent(), AgentState.Inactive);
        }

        [HttpPost]
        public ActionResult Register(int id)
        {
            return ChangeExchangeAgentState(id,
                                            agent => agent.CanRegister, 
                                            contract => contract.RegisterAgent(), AgentState.Registered);
        }

        [HttpPost]
        public ActionResult Contact(int id)
        {
            // With IsAlive as the operation and a null success state, AgentState never changes.
            // Only the communication state is refreshed and saved, and IsAlive runs a second time
            // as the action after the shared method's own ping.
            return ChangeExchangeAgentState(id,
                                            agent => agent.CanContact,
                                            contract => contract.IsAlive(), null);
        }

        [GridAction]
        public ActionResult RegisteredListingAjax()
        {
            // The registered grid shows Connected, Registered and Disconnected agents, ordered by
            // CommunicationState and turned into localized view rows.
            return SafeAction(() => {
                return View(new GridModel(
                UiDataViews.LocalizedDataSnapshot.LocalizedObjectFactory<UiDataViews.LocalizedDataSnapshot.LocalizedAgentView>.TakeLocalizedSnapshotFrom(
                 AgentExtensions.ToAgentViewList(
                     GetAllExchangeAgents()
                       .Where(agent => agent.AgentState == AgentState.Connected || agent.AgentState == AgentState.Registered || agent.AgentState == AgentState.Disconnected)
                       .OrderBy(agent => agent.CommunicationState)
                       .ToList()), Localization)));
            },null);
        }

        [GridAction]
        public ActionResult KnownListingAjax()
        {
            // The known grid shows only Inactive agents, which is the state Unregister stores on
            // success.
            return SafeAction(() => {
            return View(new GridModel(
                UiDataViews.LocalizedDataSnapshot.LocalizedObjectFactory<UiDataViews.LocalizedDataSnapshot.LocalizedAgentView>.TakeLocalizedSnapshotFrom(
                 AgentExtensions.ToAgentViewList(
                     GetAllExchangeAgents()
                       .Where(agent => agent.AgentState == AgentState.Inactive)
                       .OrderBy(agent => agent.CommunicationState)
                       .ToList()),Localization)));
            },null);
        }

        private List<DataLayer.Schema.Agent> GetAllExchangeAgents()
        {
            return Provider.AgentProvider.GetByType(AgentType.Exchange);
        }

        #region useful shared methods

        protected ActionResult ChangeExchangeAgentState(int agentId, 
            Func<AgentView, bool> canPerformAction, 
            Func<AgentServerContractClient, bool> agentAction,
            AgentState? successState)
        {
            // The message from the overload is forwarded to the client as is. It is null when the
            // command succeeded or when the permission test failed.
            string ignoredError = null;
            ChangeExchangeAgentState(agentId, canPerformAction, agentAction, out ignoredError, successState);
            return AjaxResultEmpty(false, ignoredError);

        }

        /// <summary>
        /// Returns null in every path; the outcome reaches the caller only through errorMessage.
        /// When the permission test is false, nothing is contacted or saved and errorMessage stays
        /// null. Any exception, including one from loading the agent, is logged and ends as
        /// UnknownError.
        /// </summary>
        protected ActionResult ChangeExchangeAgentState(int agentId,
            Func<AgentView, bool> canPerformAction,
            Func<AgentServerContractClient, bool> agentAction,
            out string errorMessage, AgentState? successState)
        {
            try
            {
                var successful = false;
                errorMessage = null;

                var agent = Provider.AgentProvider.GetById(agentId);

                if (canPerformAction(agent.ToAgentView()))
                {
                    try
                    {
                        var contract = new AgentServerContractClient(agent);
                        // A reachable agent is marked InContact before the operation runs. An
                        // operation that returns false is reported as CommandRefused, and the
                        // communication state stays InContact.
                        if (contract.IsAlive())
                        {
                            agent.CommunicationState = CommunicationState.InContact;
                            if (agentAction(contract))
                            {
                                successful = true;
                            }
                            else
                            {
                                errorMessage = Localization.Agent.CommandRefused;
                            }
                        }
                        else
                        {
                            // MoreThan2Hours serves as the unreachable marker, both when the ping
                            // returns false and when the client throws.
                            agent.CommunicationState = CommunicationState.MoreThan2Hours;
                            errorMessage = Localization.Agent.NotResponding;
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure while creating the client or calling it is logged and not
                        // rethrown. The agent is still saved below, so the unreachable state is
                        // recorded.
                        MftContext.ForWebUi.ExchangeActionFailed(ex).Log();
                        agent.CommunicationState = CommunicationState.MoreThan2Hours;
                        errorMessage = Localization.Agent.UnableToContact;
                    }

                    // Example: a successful Register stores Registered, while a successful Contact
                    // passes null and keeps the current state.
                    if (successful && successState != null)
                    {
                        agent.AgentState = (AgentState) successState;
                    }

                    // Runs on every path inside the permission block, so communication-state
                    // changes are saved even when the command failed.
                    agent.Update();
                }

                return null; // result is sent through JSON
            }
            catch(Exception ex)
            {
                MftContext.ForWebUi.UnexpectedErrorWhileChangingAgentState(ex).Log();
                errorMessage = Localization.Agent.UnknownError;

                return null;
            }
        }

        #endregion
    }
}
