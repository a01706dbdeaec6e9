using Microsoft.Isam.Esent.Interop;
using PRILEVEX.Agent;
using System;

namespace PRILEVEX.AgentStorage
{
    /// <summary>
    /// Implémentation du gestion des session des base de données.
    /// </summary>
    public class DataSessionManager : IDataSessionManager
    {
        /// <summary>
        /// Instance ESENT.
        /// </summary>
        private Instance _instance;

        /// <summary>
        /// Nom du fichier mdb.
        /// </summary>
        private String _databaseFilename;

        #region Fonctions C.R.U.D.

        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="instance">Current ESENT instance</param>
        /// <param name="databaseFilename">Name of the Jet database file</param>
        public DataSessionManager(Instance instance, String databaseFilename)
        {
            // The instance is stored as given and never created or terminated here, so its
            // lifetime belongs to the caller and must outlast every session handed out.
            _instance = instance;
            _databaseFilename = databaseFilename;
        }

        /// <summary>
        /// Retourne l'instance ESENT pour les tests.
        /// </summary>
        public Instance Instance
        {
            get { return _instance; }
        }

        #endregion

        #region Gestion Session

        /// <summary>
        /// Retourne une nouvelle session.
        /// </summary>
        public IDataSession GetSession()
        {
            // Each call builds a new DataSession on the shared instance and file; nothing is
            // pooled or reused, so the caller owns and must dispose each one.
            return new DataSession(_instance, _databaseFilename);
        }

        #endregion
    }
}
