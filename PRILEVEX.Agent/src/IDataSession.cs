using System;
using Microsoft.Isam.Esent.Interop;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// A session on the agent database: Id is the ESENT session (a JET_SESID), DbId the database
    /// opened in it. Disposing ends the session.
    /// </summary>
    public interface IDataSession : IDisposable
    {
        Object Id { get; }
        JET_DBID DbId { get; }
    }
}
