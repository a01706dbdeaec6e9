/*
 * Stores a file's bytes, optionally encrypted, as one record keyed by Guid and linked by Fk to its
 * metadata. Unlike other schema types, it writes the bytes themselves rather than a serialized
 * object, and it cannot be updated in place.
 */
using System;
using System.IO;
using Microsoft.Samples.GZipEncoder;
using PRILEVEX.Agent;
using PRILEVEX.Logging;

namespace PRILEVEX.AgentCommunication.Schema
{
	[Serializable]
	public class FileContent:Schema<FileContent>
	{
		[NonSerialized]
		protected string encHash;
		public string EncHash
		{
			get
			{
				// Only Encrypt sets encHash, and the field is not serialized, so a record read
				// back from the store has none.
				if(encHash!=null) return encHash;
				throw new ApplicationException("EncHash was not generated because the record was not saved using Insert()");
			}
		}
		internal byte[] binaryContent = new byte[0];

		public FileContent()
		{
			
		}

		public FileContent(byte[] content, string fk, IDataSession dataSession)
		{
			Fk = fk;
			binaryContent = content;
			this.dataSession = dataSession;
		}

		public static Stream GetStream(string guid, IDataSession dataSession)
		{
			return dataAccess.GetStreamByGuid(dataSession, TableName, guid);
		}

		public override void Update()
		{
			throw new ApplicationException("Update() method is disabled for FileContent. Use Delete() + Insert() instead");
		}

		public static bool Exists(string guid, IDataSession dataSession)
		{
			var item = dataAccess.GetByGuid(dataSession, TableName, guid);
			return item != null;
		}

		internal string Encrypt()
		{
			// Empty content is left as it is but still hashed; calling this twice would encrypt
			// the already encrypted bytes again.
			if(binaryContent.Length > 0)
			{
				binaryContent = ContentEncryption.Encrypt(binaryContent);
			}
			encHash = ContentEncryption.HashMd5(binaryContent);

			return encHash;
		}

		public override void Insert()
		{
			var start = DateTime.Now;
			dataAccess.Insert(dataSession, TableName, Guid, Fk, binaryContent);
			MftContext.ForAgent.GenericContext("Writing " + binaryContent.Length + " bytes file to db took " + DateTime.Now.Subtract(start).TotalSeconds + " seconds").Log();
		}
	}
}
