/*
 * Wraps a WCF channel for the agent-to-server contract and forwards every contract call through it
 * unchanged. The constructors build a ChannelFactory from a binding and an endpoint address and
 * open one channel from it. The agent-based constructors also derive the endpoint from the agent's
 * address and call Init, which stores an AuthKey. The key-less helper methods send that stored
 * key, while the contract overloads send whatever key the caller passes. Close shuts the factory,
 * which owns the channel.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.IO;
using PRILEVEX.AgentCommunication.WCF;
using PRILEVEX.WcfCommon;
using PRILEVEX.FileServer.Client;
using PRILEVEX.FileServer.Server;

namespace PRILEVEX.AgentClient
{
    using PRILEVEX.DataLayer;
    using Schema = PRILEVEX.DataLayer.Schema;
    using Types = PRILEVEX.DataLayer.Schema.Types;

    /// <summary>
    /// Implements the service contract itself, so it can stand in wherever an AgentServerContract
    /// is expected.
    /// </summary>
    public class AgentServerContractClient : AgentServerContract
    {
        /// <summary>
        /// Credential sent by the key-less helper methods; it stays null until Init runs, so those
        /// helpers send a null key after the string-address constructors.
        /// </summary>
        protected AuthKey key;
        protected AgentServerContract channel;
        /// <summary>
        /// Owns the channel; closing it through Close ends the channel as well.
        /// </summary>
        protected ChannelFactory<AgentServerContract> factory;

        public void Close() { factory.Close(); }

        public AgentServerContractClient(Schema.Agent agent)
            : this(agent.Address.TrimEnd("/".ToCharArray()) + "/ep1", EndpointConfigurator.GetWcfBinding()) 
        {
            Init(agent);
        }

        public AgentServerContractClient(string address)
            : this(address, EndpointConfigurator.GetWcfBinding()) { }

        public AgentServerContractClient(Schema.Agent agent, Binding binding)
            : this(agent.Address.TrimEnd("/".ToCharArray()) + "/ep1", binding) 
        {
            Init(agent);
        }

        public AgentServerContractClient(string endpointAddress, Binding binding)
        {
            factory = new ChannelFactory<AgentServerContract>(
                binding,
                new EndpointAddress(endpointAddress));

            // Only one channel is created per instance, and every call in this class reuses it.
            channel = factory.CreateChannel();
        }

        public void Init(Schema.Agent agent)
        {
            // The password comes from the agent's own configuration entry for the auth key, read
            // through its data provider.
            string password = agent.GetDataProvider().ConfigProvider
                .GetByPropertyName(Types.ConfigEntries.AuthKey).PropertyValue;

            // The key pairs that password with the agent's Guid; the first argument is passed as
            // null.
            key = new AuthKey(null, password, agent.Guid);
        }

        #region nonSessionMethods

        /// <summary>
        /// The helpers in this region differ from the contract overloads below only in supplying
        /// the stored key.
        /// </summary>
        public bool IsAlive() { return channel.IsAlive(key); }
        public bool RegisterAgent() { return channel.RegisterAgent(key); }
        public bool UnregisterAgent() { return channel.UnregisterAgent(key); }
        public bool ConnectToMailServer(string company, string fileAccessUrl)
        {
            return channel.ConnectToMailServer(key, company, fileAccessUrl);
        }

        public bool DisconnectFromMailServer(){ return channel.DisconnectFromMailServer(key); }
        public FilesTransferPackage GetNewTransferData() { return channel.GetNewTransferData(key); }
        public string GetSettingsVersion() { return channel.GetSettingsVersion(key); }
        public bool SyncSettings(SettingsTransferPackage settingsPackage) 
        {
            return channel.SyncSettings(key, settingsPackage); 
        }

        public bool DeleteTransfers(string[] messageGuidList)
        {
            return channel.DeleteTransfers(key, messageGuidList);
        }

        #endregion

        /// <summary>
        /// The contract overloads send the key given by the caller and ignore the stored field,
        /// since the parameter shadows it.
        /// </summary>
        public bool ConnectToMailServer(AuthKey key, string company, string fileAccessUrl)
        {
            return channel.ConnectToMailServer(key, company, fileAccessUrl);
        }

        public bool DeleteTransfers(AuthKey key, string[] messageGuidList)
        {
            return channel.DeleteTransfers(key, messageGuidList);
        }

        public bool DisconnectFromMailServer(AuthKey key)
        {
            return channel.DisconnectFromMailServer(key);
        }

        public bool FileExists(AuthKey key, string fileRelativePath)
        {
            return channel.FileExists(key, fileRelativePath);
        }

        public byte[] GetFileBlock(AuthKey key, string fileRelativePath, int seek, int len)
        {
            return channel.GetFileBlock(key, fileRelativePath, seek, len);
        }

        /// <summary>
        /// The stream comes straight from the channel, so reading and disposing it is left to the
        /// caller.
        /// </summary>
        public Stream GetFileStream(AuthKey key, string fileRelativePath)
        {
            return channel.GetFileStream(key, fileRelativePath);
        }

        public FilesTransferPackage GetNewTransferData(AuthKey key)
        {
            return channel.GetNewTransferData(key);
        }

        public string GetSettingsVersion(AuthKey key)
        {
            return channel.GetSettingsVersion(key);
        }

        public bool IsAlive(AuthKey key)
        {
            return channel.IsAlive(key);
        }

        public bool RegisterAgent(AuthKey key)
        {
            return channel.RegisterAgent(key);
        }

        public bool SyncSettings(AuthKey key, SettingsTransferPackage settingsPackage)
        {
            return channel.SyncSettings(key, settingsPackage);
        }

        public bool TryDeleteFile(AuthKey key, string fileRelativePath)
        {
            return channel.TryDeleteFile(key, fileRelativePath);
        }

        public bool UnregisterAgent(AuthKey key)
        {
            return channel.UnregisterAgent(key);
        }
    }
}
