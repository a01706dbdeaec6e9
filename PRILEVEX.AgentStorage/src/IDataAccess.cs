using System;
using System.IO;
using System.Collections.Generic;
using PRILEVEX.Agent;

namespace PRILEVEX.AgentStorage
{
    /// <summary>
    /// Interface pour la gestion des ineraction avec la base.
    /// </summary>
    public interface IDataAccess
    {
        /// <summary>
		/// Retourne un stream en fonction du Guid.
		/// </summary>
		byte[] GetByGuid(String tableName, String guid);

        /// <summary>
		/// Retourne l'information en fonction de son Guid.
		/// </summary>
        byte[] GetByGuid(IDataSession dataSession, String tableName, String guid);

        /// <summary>
        /// Retourne une liste d'objet en fonction du FK.
        /// </summary>
        List<byte[]> GetByFk(String tableName, String fk);

        /// <summary>
        /// Retourne une liste d'objet en fonction du FK.
        /// </summary>
        List<byte[]> GetByFk(IDataSession dataSession, String tableName, String fk);

        /// <summary>
        /// Récupère l'ensemble des objets
        /// </summary>
        IDictionary<String, byte[]> GetAll(String tableName);

        /// <summary>
        /// Récupère l'ensemble des objets
        /// </summary>
        IDictionary<String, byte[]> GetAll(IDataSession dataSession, String tableName);

		/// <summary>
		/// Supprime un enregistrement en fonction du Guid.
		/// </summary>
        void DeleteByGuid(String tableName, String guid);

        /// <summary>
        /// Supprime un enregistrement en fonction du Guid.
        /// </summary>
        void DeleteByGuid(IDataSession dataSession, String tableName, String guid);

        /// <summary>
        /// Supprime tous les éléments.
        /// </summary>
        void DeleteAll(String tableName);

        /// <summary>
        /// Supprime tous les éléments.
        /// </summary>
        void DeleteAll(IDataSession dataSession, String tableName);

        /// <summary>
        /// Insertion.
        /// </summary>
        void Insert(String tableName, String guid, String fk, byte[] value);

        /// <summary>
        /// Insertion.
        /// </summary>
        void Insert(IDataSession dataSession, String tableName, String guid, String fk, byte[] value);

        /// <summary>
        /// Mise à jour.
        /// </summary>
        void Update(String tableName, String guid, String fk, byte[] value);

        /// <summary>
        /// Mise à jour.
        /// </summary>
        void Update(IDataSession dataSession, String tableName, String guid, String fk, byte[] value);

        /// <summary>
		/// Retourne un stream en fonction du Guid.
		/// </summary>
        Stream GetStreamByGuid(String tableName, String guid);

        /// <summary>
		/// Retourne un stream en fonction du Guid.
		/// </summary>
        Stream GetStreamByGuid(IDataSession dataSession, String tableName, String guid);
    }
}
