/*
 * Describes one stored file: its name, size, hashes and the Guid of its content record, with Fk
 * pointing to the owning message. It can delete itself together with that content.
 */
using System;
using PRILEVEX.Agent;

namespace PRILEVEX.AgentCommunication.Schema
{
	[Serializable]
	public class FileMetaData:Schema<FileMetaData>
	{
		public string FileContentGuid { get; set; }
		public string FileName;
		public long FileSize = -1;
		public string Hash;
		public string EncHash;

		public FileMetaData()
		{
			
		}

		public FileMetaData(string fileName, long fileSize, string fk, IDataSession dataSession, string hash = null)
		{
			FileName = fileName;
			FileSize = fileSize;
			Fk = fk;
			Hash = hash;
			this.dataSession = dataSession;
		}

		public void DeleteWithContent()
		{
			FileContent.Delete(FileContentGuid, dataSession);
			Delete();
		}
	}
}
