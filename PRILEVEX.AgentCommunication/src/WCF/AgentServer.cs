/*
 * Implements the service the remote server calls to control this agent, exchange queued messages
 * and files, and push rules and users. Each public operation logs the call, checks the caller's
 * keys with Authenticated, and then opens its own short-lived data session from
 * DataSessionProvider to read or write records. The static DataSessionManager is the shared state:
 * it must be assigned before any call arrives, since every operation and the key check go through
 * it. Connect and disconnect calls run inside Try, which turns any exception into a false reply
 * instead of a fault.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using ObdeRen.Formatting;
using ObdeRen.LoggingAndExceptions;
using ObdeRen.Util;
using PRILEVEX.Agent;
using PRILEVEX.AgentCommunication.Schema;
using PRILEVEX.FileServer.Server;
using PRILEVEX.Logging;

namespace PRILEVEX.AgentCommunication.WCF
{
    /// <summary>
    /// Every operation except GetFileStream runs Authenticated before touching any data.
    /// </summary>
    internal class AgentServer : AgentServerContract
    {
        public bool IsAlive(AuthKey key)
        {
            MftContext.ForAgent.GenericContext("WCF call IsAlive").Log();
            return Authenticated(key);
        }

        /// <summary>
        /// Pins the server key on first registration. Later calls return true and leave the stored
        /// key as it is, so a second server with a different key cannot take over once one is
        /// registered.
        /// </summary>
        public bool RegisterAgent(AuthKey key)
        {
            MftContext.ForAgent.GenericContext("WCF call RegisterAgent").Log();
            if (!Authenticated(key)) return false;
            // A server key is required here because storing null would leave the agent
            // unregistered.
            if (key.ServerKey == null) return false;

            using (var dataSession = DataSessionProvider.GetSession())
            {
                var serverKeyRow = SecurityEntries.ServerKey.GetRecord(dataSession);
                // Already registered: report success without overwriting the existing key.
                if (serverKeyRow.Value != null) return true;

                serverKeyRow.Value = key.ServerKey;
                serverKeyRow.Insert();

                return true;
            }
        }

        /// <summary>
        /// Deleting the stored server key returns the agent to the unregistered state. From then
        /// on, Authenticated accepts any server key that comes with the right agent key.
        /// </summary>
        public bool UnregisterAgent(AuthKey key)
        {
            MftContext.ForAgent.GenericContext("WCF call UnregisterAgent").Log();
            if (!Authenticated(key)) return false;
            using (var dataSession = DataSessionProvider.GetSession())
            {
                var serverKeyRow = SecurityEntries.ServerKey.GetRecord(dataSession);
                if (serverKeyRow.Value != null) serverKeyRow.Delete();
                return true;
            }
        }

        /// <summary>
        /// Starts each transport agent type and then records the company, the file access URL and
        /// the connected flag. The outer Try makes the call return false on any exception.
        /// </summary>
        public bool ConnectToMailServer(AuthKey key, string company, string fileAccessUrl)
        {
            return Try(
                delegate
                {
                    if (!Authenticated(key))
                        return false;
                    using (var dataSession = DataSessionProvider.GetSession())
                    {
                        Extensions.EnumToList(default(TransportAgentTypeEnum)).
                            ForEach(
                                delegate(TransportAgentTypeEnum transportAgentType)
                                {
                                    // Each transport is started in its own Try, so one that fails
                                    // is only traced and the rest are still started. The result is
                                    // discarded.
                                    Try(
                                        delegate
                                            {
                                                // The assignment expression yields the Started
                                                // value, which gives Try its type argument.
                                                return
                                                    AgentTransportControlLoader.
                                                        LoadAgentTransportController(transportAgentType).Status =
                                                    AgentTransportStatusEnum.Started;
                                            }, "" + transportAgentType);
                                });
                        // These settings are written even when some transports failed to start.
                        SecurityEntries.FileAccessAddress.SetRecord(fileAccessUrl, dataSession);
                        SecurityEntries.Company.SetRecord(company, dataSession);
                        SecurityEntries.IsConnected.SetRecord(true, dataSession);
                    }
                    return true;
                }, "WCF call ConnectToMailServer");
        }

        /// <summary>
        /// Stops every transport, each in its own Try, then deletes all rules and clears the
        /// connected flag. Any exception makes the call return false.
        /// </summary>
        public bool DisconnectFromMailServer(AuthKey key)
        {
            return Try(delegate
                           {
                               if (!Authenticated(key))
                                   return false;
                               using (var dataSession = DataSessionProvider.GetSession())
                               {
                                   Extensions.EnumToList(default(TransportAgentTypeEnum)).
                                       ForEach(
                                           delegate(TransportAgentTypeEnum transportAgentType)
                                               {
                                                   Try(
                                                       delegate
                                                           {
                                                               return
                                                                   AgentTransportControlLoader.
                                                                       LoadAgentTransportController(transportAgentType).
                                                                       Status = AgentTransportStatusEnum.Stopped;
                                                           }, transportAgentType);
                                               });

                                   Context.Trace("Deleting all rules");
                                   // With no rules left, GetSettingsVersion combines an empty set
                                   // until the next SyncSettings.
                                   Schema<Rule>.DeleteAll(dataSession);

                                   SecurityEntries.IsConnected.SetRecord(false, dataSession);
                               }
                               return true;
                           }, "WCF call DisconnectFromMailServer");
        }

        /// <summary>
        /// Returns null rather than false on a failed key check, because the reply type is a
        /// package.
        /// </summary>
        public FilesTransferPackage GetNewTransferData(AuthKey key)
        {
            MftContext.ForAgent.GenericContext("WCF call GetNewTransferData").Log();
            if (!Authenticated(key)) return null;

            using (var dataSession = DataSessionProvider.GetSession())
            {
                return FilesTransferPackage.GetDataToTransfer(dataSession);
            }
        }

        /// <summary>
        /// Deletes each listed message together with its file metadata. An exception stops the loop
        /// at that guid and the call returns false.
        /// </summary>
        public bool DeleteTransfers(AuthKey key, string[] messageGuidList)
        {
            MftContext.ForAgent.GenericContext("WCF call DeleteTransfers").Log();
            if (!Authenticated(key)) return false;

            try
            {
                using (var dataSession = DataSessionProvider.GetSession())
                    foreach (var messageGuid in messageGuidList)
                        Schema<MessageData>.Get(messageGuid, dataSession).DeleteWithFileMetas();

                return true;
            }
            catch (Exception e)
            {
                MftContext.UnexpectedErrorIn("Agent.DeleteTransfer", e).Log();
                return false;
            }
        }

        public bool FileExists(AuthKey key, string fileRelativePath)
        {
            MftContext.ForAgent.GenericContext("WCF call FileExists").Log();
            
            if (!Authenticated(key)) return false;
            if (key.ServerKey == null) return false;
            
            using (var dataSession = DataSessionProvider.GetSession())
                return FileContent.Exists(fileRelativePath, dataSession);
        }

        /// <summary>
        /// Always throws. File content is served in pieces by GetFileBlock instead.
        /// </summary>
        public Stream GetFileStream(AuthKey key, string fileRelativePath)
        {
            throw new ApplicationException("Deprecated");
        }

        /// <summary>
        /// Returns up to len bytes from offset seek. Example: for a 10-byte file, seek 8 and len 4
        /// give Min(2, 4) = 2 bytes. Seek 10 passes the length check and yields an empty array, and
        /// seek 12 returns empty at the check.
        /// </summary>
        public byte[] GetFileBlock(AuthKey key, string fileRelativePath, int seek, int len)
        {
            MftContext.ForAgent.GenericContext("WCF call GetFileBlock").Log();

            if (!Authenticated(key)) return null;
            if (key.ServerKey == null) return null;

            using (var dataSession = DataSessionProvider.GetSession())
            {

                var stream = FileContent.GetStream(fileRelativePath, dataSession);

                //seek==stream.length! (when downloading the next block after the received file is just the right length (an intager of chunks)
                if (stream.Length < seek)
                    return new byte[0];

                stream.Seek(seek, SeekOrigin.Begin);
                var readBytes = new byte[Math.Min(stream.Length - seek, len)];
                stream.Read(readBytes, 0, readBytes.Length);
                stream.Close();
                return readBytes;
            }

        }

        /// <summary>
        /// Returns true once Delete returns; an exception from Delete propagates to the caller.
        /// </summary>
        public bool TryDeleteFile(AuthKey key, string fileRelativePath)
        {
            MftContext.ForAgent.GenericContext("WCF call TryDeleteFile").Log();
            
            if (!Authenticated(key)) return false;
            if (key.ServerKey == null) return false;

            using (var dataSession = DataSessionProvider.GetSession())
            {
                Schema<FileContent>.Delete(fileRelativePath, dataSession);
                return true;
            }
        }

        /// <summary>
        /// Builds a single string from every stored rule's VersionGuid using
        /// Extensions.VersionGuidCombine. Returns null when the keys fail or no server key is
        /// supplied.
        /// </summary>
        public string GetSettingsVersion(AuthKey key)
        {
            MftContext.ForAgent.GenericContext("WCF call GetSettingsVersion").Log();
            if (!Authenticated(key)) return null;
            if (key.ServerKey == null) return null;

            using (var dataSession = DataSessionProvider.GetSession())
            {
                var rules = Schema<Rule>.GetAll(dataSession);

                var settingsDrivenVersion = Extensions.VersionGuidCombine(rules.Select(rule => rule.VersionGuid));
                
                return settingsDrivenVersion;
            }
        }

        /// <summary>
        /// Replaces all stored rules and users with those in the package and stores its replaced
        /// image URL. New rows are inserted before the old ones are deleted, so an exception during
        /// insertion skips the deletes and the old rows remain, and the call returns false.
        /// </summary>
        public bool SyncSettings(AuthKey key, SettingsTransferPackage settingsPackage)
        {
            MftContext.ForAgent.GenericContext("WCF call SyncSettings").Log();
            if (!Authenticated(key)) return false;
            if (key.ServerKey == null) return false;

            try
            {
                using (IDataSession dbConnection = DataSessionProvider.GetSession())
                {
                    // These snapshots are taken before the inserts, so the deletes below remove
                    // only the rows that existed before this call.
                    var rulesToBeDeleted = Schema<Rule>.GetAll(dbConnection);
                    var usersToBeDeleted = Schema<User>.GetAll(dbConnection);

                    Context.Trace("Replacing " + rulesToBeDeleted.Count + " rules and " + usersToBeDeleted.Count +
                                  " users with " + settingsPackage.Rules.Count() + " rules and " +
                                  settingsPackage.MftUsers.Count() + " users");

                    settingsPackage.Rules.ForEach(rule =>
                                                      {
                                                          // Each incoming rule is bound to this connection so
                                                          // Insert writes through it; the same is done for
                                                          // users below.
                                                          rule.DataSession = dbConnection;
                                                          rule.Insert();
                                                      });
                    settingsPackage.MftUsers.ForEach(user =>
                                                         {
                                                             user.DataSession = dbConnection;
                                                             user.Insert();
                                                         });

                    rulesToBeDeleted.ForEach(rule => rule.Delete());
                    usersToBeDeleted.ForEach(user => user.Delete());

                    SecurityEntries.ReplacedImageUrl.SetRecord(settingsPackage.ReplacedImageUrl, dbConnection);
                }
            }
            catch (Exception e)
            {
                MftContext.ForAgent.GenericContext("Exception thrown in SyncSettings", e).Log(Severity.ERROR);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The agent key must always match the stored one. If a server key is stored, the supplied
        /// key must match it too; if none is stored, the agent key alone is enough. Example: with
        /// no server key registered, a caller with the right agent key and a null server key
        /// passes.
        /// </summary>
        private bool Authenticated(AuthKey key)
        {
            using (var dataSession = DataSessionProvider.GetSession())
            {
                SecurityEntries.AgentKey.GetRecord(dataSession);
                if (SecurityEntries.AgentKey.GetRecord(dataSession).Value.Equals(key.AgentKey))
                {
                    var serverKey = SecurityEntries.ServerKey.GetRecord(dataSession);
                    if (serverKey.Value != null)
                    {
                        var serverKeyMatch = serverKey.Value.Equals(key.ServerKey);
                        if (!serverKeyMatch)
                            MftContext.ForAgent.GenericContext("WCF Authentication failed (wrong server key)").Log(
                                Severity.ERROR);
                        return serverKeyMatch;
                    }
                    // Unregistered agent: any server key is accepted, including null.
                    return true;
                }
                MftContext.ForAgent.GenericContext("WCF Authentication failed (wrong agent key)").Log(Severity.ERROR);
                return false;
            }
        }

        /// <summary>
        /// Runs the function and traces start (only when a message is given), success, or failure
        /// with the exception. On failure it returns default(T), which is false for the bool
        /// operations, so callers get a negative reply instead of an exception.
        /// </summary>
        private T Try<T>(Func<T> function, object message = null)
        {
            try
            {
                if (message != null)
                    Context.Trace("Starting " + message);
                var ret = function();
                Context.Trace("Happy try " + (message ?? ""));
                return ret;
            }
            catch (Exception e)
            {
                Context.Trace("Sad try " + (message ?? ""), Severity.ERROR, e);
                return default(T);
            }
        }
    }

    /// <summary>
    /// Static holder for the session manager. DataSessionManager must be set before GetSession is
    /// called, and each call asks it for a new session.
    /// </summary>
    internal class DataSessionProvider
    {
        public static IDataSessionManager DataSessionManager { get; set; }
        
        public static IDataSession GetSession()
        {
            return DataSessionManager.GetSession();   
        }
    }

    /// <summary>
    /// Serializable reply of GetNewTransferData: the messages ready for server processing and the
    /// file metadata belonging to them.
    /// </summary>
    [Serializable]
    public class FilesTransferPackage
    {
        public List<MessageData> Messages;
        public List<FileMetaData> Files;

        public FilesTransferPackage(List<MessageData> messages, List<FileMetaData> files)
        {
            Messages = messages;
            Files = files;
        }

        /// <summary>
        /// Keeps only messages flagged ready, then the file metadata whose Fk equals one of their
        /// Guids. Example: if message A is ready and B is not, files with Fk A are sent and files
        /// with Fk B are left for a later call.
        /// </summary>
        public static FilesTransferPackage GetDataToTransfer(IDataSession dataSession)
        {
            var messages = Schema<MessageData>.GetAll(dataSession).Where(
                    message => message.IsReadyForServerProcessing).ToList();

            var files = Schema<FileMetaData>.GetAll(dataSession).Where(
                file => messages.Any(message => message.Guid.Equals(file.Fk))).ToList();

            return new FilesTransferPackage(messages, files);
        }
    }

    /// <summary>
    /// Fields default to empty arrays and an empty string, so a package built without setting them
    /// still gives SyncSettings empty sequences to count and iterate.
    /// </summary>
    [Serializable]
    public class SettingsTransferPackage
    {
        public Rule[] Rules = new Rule[0];
        public User[] MftUsers = new User[0];
        public string ReplacedImageUrl = "";
    }
}
