/*
 * Pairs a file's metadata record with its content record and writes both to the store.
 */
using System.Linq;
using ObdeRen.FileSystem;
using PRILEVEX.Agent;

namespace PRILEVEX.AgentCommunication.Schema {
	public class FileAttachment {
		public FileContent FileContent { get; set; }
		public FileMetaData Meta { get; set; }

		public static FileAttachment CreateFileAttachment(string filename, byte[] content, string messageDataGuid, IDataSession dataSession) {
			var fileAttachment = new FileAttachment();
			var fileLength = content.LongCount();
			var hash = Checksum.CalculateChecksum(content);
			// Metadata is built first so the content can take its Guid as foreign key. Hash covers
			// the plain bytes, while EncHash, returned by Encrypt, covers the encrypted bytes that
			// get stored.
			var meta = new FileMetaData(filename, fileLength, messageDataGuid, dataSession, hash);
			var fileContent = new FileContent(content, meta.Guid, dataSession);
			meta.FileContentGuid = fileContent.Guid;
			var encHash = fileContent.Encrypt();
			meta.EncHash = encHash;
			fileAttachment.Meta = meta;
			fileAttachment.FileContent = fileContent;

			return fileAttachment;
		}

		public void Insert() {
			FileContent.Insert();
			Meta.Insert();
		}
	}
}
