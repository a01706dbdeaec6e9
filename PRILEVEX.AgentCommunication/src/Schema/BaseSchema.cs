/*
 * Holds the single data-access object that every schema type reads and writes through; because it
 * is static, SetNewDal swaps it for all of them at once.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Samples.GZipEncoder;
using PRILEVEX.Agent;
using PRILEVEX.AgentStorage;
using PRILEVEX.Logging;

namespace PRILEVEX.AgentCommunication.Schema {
	[Serializable]
	public class BaseSchema {
		[NonSerialized]
		protected static IDataAccess dataAccess = new DataAccess();

		internal static void SetNewDal(IDataAccess newDataAccess) {
			dataAccess = newDataAccess;
		}
	}
}
