using System.ServiceModel;
using PRILEVEX.FileServer.Server;

namespace PRILEVEX.FileServer.Client
{
  /// <summary>
  /// Client of FileServerContract; binding and address come from the named client endpoint in the exe's config.
  /// </summary>
  public class FileServerContractClient : ClientBase<FileServerContract>
  {
    public FileServerContractClient(string endpointConfigurationName) : base(endpointConfigurationName)
    {
    }

    public bool FileExists(AuthKey key, string fileRelativePath)
    {
      return Channel.FileExists(key, fileRelativePath);
    }

    public byte[] GetFileBlock(AuthKey key, string fileRelativePath, int seek, int len)
    {
      return Channel.GetFileBlock(key, fileRelativePath, seek, len);
    }

    public bool TryDeleteFile(AuthKey key, string fileRelativePath)
    {
      return Channel.TryDeleteFile(key, fileRelativePath);
    }
  }
}
