/*
 * Base for every stored record type: each instance has a Guid key, an Fk linking it to a parent
 * record and a session to the store. Insert and Update serialize the object with BinaryFormatter,
 * encrypt the bytes and write them to a table named after the type. Get, GetByFk and GetAll
 * decrypt and deserialize, reattach the session, which is not serialized, and run OnAfterGet.
 * Delete and DeleteAll remove a record by Guid or clear the whole table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Samples.GZipEncoder;
using PRILEVEX.Agent;
using PRILEVEX.Logging;

namespace PRILEVEX.AgentCommunication.Schema
{
	[Serializable]
	public abstract class Schema<T> : BaseSchema where T : Schema<T>, new()
	{
		private string guid = System.Guid.NewGuid().ToString("N");
		private string fk = string.Empty;
		[NonSerialized]
		protected IDataSession dataSession;
		[NonSerialized]
		private static string cachedTableName;

		private DateTime creationDate;
		private DateTime lastUpdate;

		public IDataSession DataSession
		{
			get { return dataSession; }
			set { dataSession = value; }
		}

		public static string TableName
		{
			get
			{
				if(cachedTableName == null)
				{
					var item = new T();
					cachedTableName = item.GetType().Name;
				}
				return cachedTableName;
			}
		}

		public string Guid
		{
			get { return guid; }
			// Null is ignored and the old Guid kept, so a record never loses its key.
			set { guid = value ?? guid; }
		}

		public string Fk
		{
			get { return fk; }
			set { fk = value; }
		}

		public DateTime CreationDate
		{
			get { return creationDate; }
			set { creationDate = value; }
		}

		public DateTime LastUpdate
		{
			get { return lastUpdate; }
			set
			{
				lastUpdate = value;
				// The value is clamped so it never precedes creation: with creation at 10:00,
				// setting 9:00 leaves 10:00.
				if(lastUpdate < creationDate) lastUpdate = creationDate;
			}
		}

		public byte[] Serialize()
		{
			return Serialize((T)this);
		}

		protected virtual void OnAfterGet() { }

		public void TryDelete()
		{
			try
			{
				Delete();
			}
			catch(Exception e)
			{
				MftContext.UnexpectedErrorIn("Agent.Delete", e).Log();
			}
		}

		public void Delete()
		{
			Delete(Guid, dataSession);
		}

		public virtual void Insert()
		{
			OnBeforeInsert();
			// This is set before serializing so the stored bytes carry the creation time.
			CreationDate = DateTime.Now;
			dataAccess.Insert(dataSession, TableName, Guid, Fk, Serialize((T) this));
		}

		public virtual void Update()
		{
			LastUpdate = DateTime.Now;
			dataAccess.Update(dataSession, TableName, Guid, Fk, Serialize((T)this));
		}

		protected virtual void OnBeforeInsert()
		{
			if(Guid == null)
			{
				Guid = System.Guid.NewGuid().ToString("N");
			}

			// The Fk setter accepts null, so this turns it into an empty string before writing.
			if(Fk == null)
			{
				Fk = "";
			}
		}

		public static T Get(string guid, IDataSession dataSession)
		{
			// When the store returns null for the Guid, the result is null rather than a
			// deserialization error.
			var item = dataAccess.GetByGuid(dataSession, TableName, guid);
			var fileAttachment = DeserializeOrNull(item);
			if(fileAttachment != null)
			{
				fileAttachment.DataSession = dataSession;
				fileAttachment.OnAfterGet();
			}
			return fileAttachment;
		}

		public static List<T> GetByFk(string fk, IDataSession dataSession)
		{
			var items = dataAccess.GetByFk(dataSession, TableName, fk);
			var resultItems = new List<T>();
			foreach(var item in items)
			{
				var msgAttachment = Deserialize(item);
				if(msgAttachment != null)
				{
					msgAttachment.DataSession = dataSession;
					msgAttachment.OnAfterGet();
				}

				resultItems.Add(msgAttachment);
			}
			return resultItems;
		}

		public static List<T> GetAll(IDataSession dataSession)
		{
			var items = dataAccess.GetAll(dataSession, TableName);
			var resultItems = new List<T>();
			foreach(var item in items.Values)
			{
				var msg = Deserialize(item);
				if(msg != null)
				{
					msg.DataSession = dataSession;
					msg.OnAfterGet();
				}

				resultItems.Add(msg);
			}
			return resultItems;
		}

		public static void Delete(string guid, IDataSession dataSession)
		{
			dataAccess.DeleteByGuid(dataSession, TableName, guid);
		}

		public static void DeleteAll(IDataSession dataSession)
		{
			dataAccess.DeleteAll(dataSession, TableName);
		}

		private static byte[] Serialize(T instance)
		{
			var ms = new MemoryStream();
			// Simple assembly style records types by assembly name only, so stored records stay
			// readable when the assembly version changes; Deserialize uses the same setting.
			var bf = new BinaryFormatter {AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple};
			bf.Serialize(ms, instance);
			byte [] binaryItem = ms.ToArray();
			byte[] encBinaryItem = ContentEncryption.Encrypt(binaryItem);

			return encBinaryItem;
		}

		public static T Deserialize(byte[] serializedT) {
			byte[] decBinaryItem = ContentEncryption.Decrypt(serializedT);

			MemoryStream ms = new MemoryStream(decBinaryItem);
			var bf = new BinaryFormatter {AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple};
			T result = (T) bf.Deserialize(ms);
			return result;
		}

		private static T DeserializeOrNull(byte[] serializedT)
		{
			if(serializedT == null) return default(T);
			return Deserialize(serializedT);
		}
	}
}
