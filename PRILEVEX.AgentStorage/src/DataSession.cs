using Microsoft.Isam.Esent.Interop;
using PRILEVEX.Agent;
using System;
using System.IO;

namespace PRILEVEX.AgentStorage
{
    /// <summary>
    /// A session on the agent database file: the file is created on first use, else attached and
    /// opened. Disposing ends the session.
    /// </summary>
    public class DataSession : IDataSession
    {
        private Session _session;
        private JET_DBID _dbId;

        public DataSession(Instance instance, String databaseFilename)
        {
            _session = new Session(instance);
            if (!File.Exists(databaseFilename))
            {
                Api.JetCreateDatabase(_session, databaseFilename, null, out _dbId, CreateDatabaseGrbit.None);
            }
            else
            {
                Api.JetAttachDatabase(_session, databaseFilename, AttachDatabaseGrbit.None);
                Api.JetOpenDatabase(_session, databaseFilename, null, out _dbId, OpenDatabaseGrbit.None);
            }
        }

        public Object Id { get { return (JET_SESID)_session; } }

        public JET_DBID DbId { get { return _dbId; } }

        public void Dispose()
        {
            _session.Dispose();
        }
    }
}
