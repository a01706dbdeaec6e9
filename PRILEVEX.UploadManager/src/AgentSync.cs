/*
 * Pushes server-side settings to each remote agent whose state allows agent sync.
 * GetAllPendingJobs selects agents of type Agent that have sync enabled. For one agent, RunJob
 * opens a contract client, reads and traces both settings versions, builds a package with
 * GetSettingsPackage and sends it through SyncSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.WorkerThread;
using PRILEVEX.AgentClient;
using PRILEVEX.AgentCommunication.Schema;
using PRILEVEX.AgentCommunication.WCF;
using PRILEVEX.DataLayer;
using PRILEVEX.DataLayer.Schema;
using PRILEVEX.DataLayer.Schema.Configs;
using PRILEVEX.DataLayer.Schema.Types;
using PRILEVEX.Logging;
using Rule = PRILEVEX.AgentCommunication.Schema.Rule;

namespace PRILEVEX.UploadManager
{
    using Agent = PRILEVEX.DataLayer.Schema.Agent;

	/// <summary>
	///     Syncs agent and server
	/// </summary>
	public class AgentSync : ChronJob<Agent>
	{
		/// <summary>
		///     Empty constructor necessary for all job types
		/// </summary>
		public AgentSync()
		{
            CheckForNewEntriesInterval = 10000;
		}

		protected override List<Agent> GetAllPendingJobs(DataLayerProvider provider)
		{
			List<Agent> agents = provider.AgentProvider.GetByType(AgentType.Agent);
			// Agents whose state has sync disabled are skipped, so they receive no package.
			return agents.Where(agent => agent.AgentState.IsAgentSyncEnabled()).ToList();
		}

		protected override void RunJob(Agent agent)
		{
			try
			{
				Context.Trace("Synchonizing agent settings for agent " + agent.Name);
				var client = new AgentServerContractClient(agent);
				string agentSettingsVersion = client.GetSettingsVersion();
                // Both versions are only traced; the package below is sent whatever they are.
                string serverSettingsVersion = agent.GetSettingsVersion();
				Context.Trace("Agent settings version is " + agentSettingsVersion + " and server settings version is " + serverSettingsVersion);

				SettingsTransferPackage package = GetSettingsPackage(agent);

				client.SyncSettings(package);
			}
			catch (Exception ex)
			{
				// Errors are logged here and are not rethrown out of RunJob.
				MftContext.ForUploadManager.GenericContext("Failed to run agentSync job", ex).Log(Severity.Error);
			}
		}
        
		private SettingsTransferPackage GetSettingsPackage(Agent agent)
		{
			Context.Trace("GetSettingsPackage start");

			var settingsPackage = new SettingsTransferPackage();

			DataLayerProvider provider = agent.Provider;

			// When the agent license is overlicensed, rules, users and image URL are not filled
			// in, and the package is sent as newly constructed.
			if (!provider.ConfigProvider.GetLicenseConfig<AgentLicense>().Properties.IsOverlicensed)
			{
				List<DataLayer.Schema.Rule> rules = agent.GetDataProvider().RuleProvider.GetByIsTemporary(YesNoByte.No);
				settingsPackage.Rules = rules.Select(rule => rule.NewRule()).ToArray();
				List<DataLayer.Schema.User> users = agent.GetDataProvider().UserProvider.GetAll();

				// Only users at least of type User, with a licensed status and a DefaultEmailId
				// above zero are sent, each as their default email address and Guid. A user with
				// DefaultEmailId 0 is dropped.
				settingsPackage.MftUsers = users
					.Where(
						user => user.Type.IsAtLeast(UserType.User)
								&& user.Status.IsLicensed()
								&& user.DefaultEmailId > 0)
					.Select(
						user => new PRILEVEX.AgentCommunication.Schema.User(
							user.DefaultEmail.EmailAddress,
							user.Guid))
					.ToArray();

				settingsPackage.ReplacedImageUrl = agent.Provider.ConfigProvider.GetByPropertyName(ConfigEntries.ReplacedImageURL).PropertyValue;
				Context.Trace("Settings package contains " + settingsPackage.Rules.Count() + " rules and " + settingsPackage.MftUsers.Count() + " users");
			}

			return settingsPackage;
		}
	}
}
