/*
 * Exposes a WCF contract for reading, probing, deleting and writing files beneath a storage root.
 * Each contract method takes an AuthKey and runs its matching unauthenticated overload as a lambda
 * inside AuthenticatedCall. That wrapper checks the company and a System agent whose GUID equals
 * the server key, and turns a failed check or an exception into a fixed fail value. Reads,
 * existence checks and deletes resolve paths against the static BasePath. Block uploads resolve
 * against the base path of a storage record found by id for the key's company, and
 * GetPathInsideBase rejects any path that leaves its root.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using ObdeRen.FileSystem;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.DataLayer;
using PRILEVEX.Logging;
using Thread = System.Threading.Thread;

namespace PRILEVEX.FileServer.Server
{

  [ServiceContract]
  public interface FileServerContract
  {
    [OperationContract]
    bool FileExists(AuthKey key, string fileRelativePath);

    [OperationContract]
    Stream GetFileStream(AuthKey key, string fileRelativePath);

    [OperationContract]
    byte[] GetFileBlock(AuthKey key, string fileRelativePath, int seek, int len);

    [OperationContract]
    bool TryDeleteFile(AuthKey key, string fileRelativePath);

    /// <summary>
    /// Blocks must arrive in order starting at seek 0; the private overload enforces this.
    /// </summary>
    [OperationContract]
    bool PutFileBlockToPermanentStorage(AuthKey key, string fileRelativePath,
      int seek, int len, byte[] content, int destinationStorageId);
  }

  public class FileServer : FileServerContract
  {
    private const int fileCloseWait = 500; //timeout to wait for file to get closed after exceptions

    /// <summary>
    /// Static, so it is shared by every service instance the host creates; it is joined to relative
    /// paths by plain concatenation, not Path.Combine.
    /// </summary>
    public static string BasePath
    {
      get;
      set;
    }

    /// <summary>
    /// The caller owns the returned open stream; any failure, including a path outside BasePath,
    /// gives null instead of an exception.
    /// </summary>
    public Stream GetFileStream(string fileRelativePath)
    {
      MftContext.ForFileServer.ServingStream(fileRelativePath).Log().WriteToConsole();

      try
      {
        var path = GetFileFullPath(fileRelativePath);
        var sr = File.OpenRead(path);
        return sr;
      }
      catch(Exception e)
      {
        MftContext.ForFileServer.UnableToServeStream(fileRelativePath ?? "<null>", e).Log();
        return null;
      }
    }

    /// <summary>
    /// Returns up to len bytes starting at seek, an empty array past the end, or null on failure; a
    /// null stream from GetFileStream throws on Length and ends in the catch.
    /// </summary>
    public byte[] GetFileBlock(string fileRelativePath, int seek, int len)
    {
      MftContext.ForFileServer.ServingFileBlock(fileRelativePath).Log().WriteToConsole();
      
      try
      {
        var stream = GetFileStream(fileRelativePath);
        if (stream.Length < seek)
        {
          stream.Close();
          return new byte[0];
        }
        //end of block withing range or end of file
        stream.Seek(seek, SeekOrigin.Begin);
        // Trims the block at end of file: length 10, seek 8, len 5 gives 2 bytes; seek equal to
        // length gives 0 bytes.
        var bytes = new byte[Math.Min(stream.Length - seek, len)];
        stream.Read(bytes, 0, bytes.Length);
        stream.Close();
        return bytes;
      }
      catch(Exception e)
      {
        MftContext.ForFileServer.UnableToServeFileBlock(fileRelativePath ?? "<null>", e).Log();
        return null;
      }
    }

    /// <summary>
    /// Uploads are append-only: seek 0 truncates or creates the file, and any other seek must equal
    /// the current file length. With 4096-byte blocks the second call needs seek 4096 after the
    /// first is written, so a skipped or repeated block returns false.
    /// </summary>
    private bool PutFileBlockToPermanentStorage(string fileRelativePath, int seek,
      int len, byte[] content, string company, int destinationStorageId)
    {
      MftContext.GenericContext("Putting file block to PS").Log();

      try
      {
        var companyProvider = CodataProvider.GetCompanyProvider(company);
        var storage = companyProvider.StorageProvider.GetById(destinationStorageId);

        var permanentStorageBasePath = storage.BasePath;
        // Path.Combine returns the relative path unchanged if it is rooted, so the inside-base
        // check is what keeps such paths under the storage root.
        var destinationPath = GetPathInsideBase(permanentStorageBasePath,
          Path.Combine(permanentStorageBasePath, fileRelativePath));

        //check if the first block -> file doesn't exist or we reset it
        if (seek == 0)
        {
          //new
          if (File.Exists(destinationPath))
            File.Delete(destinationPath);

          //make sure it's empty - otherwise append fails!
          File.Create(destinationPath).Dispose();
        }
        else if (seek != new FileInfo(destinationPath).Length)
        {
          //not new and overlap - trying to put higher block but first ones were not there
          MftContext.GenericContext("File size is wrong").Log(Severity.Error);
          return false;
        }

        using(var fs = File.OpenWrite(destinationPath))
        {
          fs.Seek(seek, SeekOrigin.Begin);
          // Writes the first len bytes of content; a len larger than content.Length throws and the
          // method returns false.
          fs.Write(content, 0, len);
        }
      }
      catch(Exception e)
      {
        MftContext.GenericContext("Error putting file block to PS", e).Log(Severity.Error);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Returns false both for a missing file and for a failure such as a rejected path.
    /// </summary>
    public bool FileExists(string fileRelativePath)
    {
      MftContext.ForFileServer.ServingFileExists(fileRelativePath).Log().WriteToConsole();

      try
      {
        var path = GetFileFullPath(fileRelativePath);
        return File.Exists(path);
      }
      catch(Exception e)
      {
        MftContext.ForFileServer.UnableToDetermineFileExistence(
          fileRelativePath != null ? fileRelativePath : "<null>", e).Log();
        return false;
      }
    }

    public bool TryDeleteFile(string fileRelativePath)
    {
      MftContext.ForFileServer.ServingFileDelete(fileRelativePath).Log().WriteToConsole();

      try
      {
        var path = GetFileFullPath(fileRelativePath);
        if(File.Exists(path))
        {
          try
          {
            File.Delete(path);
          }
          catch(IOException)
          {
            // A file still held open may refuse deletion, so it waits once and retries; a second
            // failure reaches the outer catch and returns false.
            Thread.Sleep(fileCloseWait);
            File.Delete(path);
          }
        }

        // A file that does not exist counts as deleted.
        return true;
      }
      catch(Exception e)
      {
        MftContext.ForFileServer.FileDeleteFailed(fileRelativePath ?? "<null>", e).Log();
        return false;
      }
    }

    private static string GetFileFullPath(string fileRelativePath)
    {
      // With BasePath "/data/" and "a/b.txt" this gives "/data/a/b.txt"; without a separator on
      // either side the names run together.
      return GetPathInsideBase(BasePath, BasePath + fileRelativePath);
    }

    private static string GetPathInsideBase(string basePath, string path)
    {
      // An empty or null base means the current working directory.
      var root = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
      // Adding one trailing separator keeps a sibling such as "/data2" from matching root "/data",
      // and rejects the root folder itself.
      var rootDir = root.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
        + Path.DirectorySeparatorChar;
      var full = Path.GetFullPath(path);
      // Both sides are fully resolved first, so "/data/../etc/x" becomes "/etc/x" and fails
      // against "/data/"; the comparison ignores case.
      if(!full.StartsWith(rootDir, StringComparison.OrdinalIgnoreCase))
        throw new UnauthorizedAccessException("Path is outside of the storage folder: " + path);
      return full;
    }

    /// <summary>
    /// Gives null when the file is missing or on any error, and is not part of the contract.
    /// </summary>
    public string TryCalculateChecksumOrNull(string fileRelativePath)
    {
      MftContext.ForFileServer.ServingCalculateChecksum(fileRelativePath).Log().WriteToConsole();
      try
      {
        var path = GetFileFullPath(fileRelativePath);
        if(File.Exists(path))
          return Checksum.CalculateFileChecksum(path);
      }
      catch(Exception) //even in unauthenticated - simple try/catch
      {
        MftContext.ForFileServer.FailedToCalculateChecksum(fileRelativePath).Log();
      }
      return null;
    }

    public bool FileExists(AuthKey key, string fileRelativePath)
    {
      return AuthenticatedCall(() => FileExists(fileRelativePath), key, false);
    }

    public Stream GetFileStream(AuthKey key, string fileRelativePath)
    {
      return AuthenticatedCall(() => GetFileStream(fileRelativePath), key, null);
    }

    public bool TryDeleteFile(AuthKey key, string fileRelativePath)
    {
      return AuthenticatedCall(() => TryDeleteFile(fileRelativePath), key, false);
    }

    public byte[] GetFileBlock(AuthKey key, string fileRelativePath, int seek, int len)
    {
      return AuthenticatedCall(() => GetFileBlock(fileRelativePath, seek, len), key, null);
    }

    public bool PutFileBlockToPermanentStorage(AuthKey key, string fileRelativePath,
      int seek, int len, byte[] content, int destinationStorageId)
    {
      // The storage lookup uses the company from the same key that was authenticated.
      return AuthenticatedCall(() => 
        PutFileBlockToPermanentStorage(fileRelativePath, seek, len, content, key.Company, destinationStorageId), key, false);
    }

    /// <summary>
    /// Runs the action only after both checks pass; every rejection or exception returns
    /// failResult, so callers cannot tell a denied call from a failed operation.
    /// </summary>
    protected T AuthenticatedCall<T>(Func<T> action, AuthKey authKey, T failResult)
    {
      MftContext.GenericContext("Inbound WCF call").Log();

      try
      {
        var companyProvider = CodataProvider.GetCompanyProvider(authKey.Company);
        if(companyProvider == null)
        {
          MftContext.GenericContext("invalid company").Log();
          return failResult;
        }
        // The server key must match the GUID of a System-type agent of that company; the agent key
        // is not consulted here.
        if(companyProvider.AgentProvider.GetByTypeAndGuid(DataLayer.Schema.Types.AgentType.System, authKey.ServerKey).FirstOrDefault() == null)
        {
          MftContext.GenericContext("invalid server key").Log();
          return failResult;
        }

        return action();
      }
      catch(Exception e)
      {
        MftContext.GenericContext("Unexpected error in FileServer call", e).ToFileServerException();
        return failResult;
      }
    }
  }
}
