namespace QuariTo.Common
{
  public static class Constants
  {
    public static readonly string regDataPath = "DataPath";
    public static readonly string regLogPath = "LogPath";
    public static readonly string regProcessorPath = "ProcessorPath";
    public static readonly string regRemotingPath = "RemotingPath";
    public static readonly string regRemotingPort = "RemotingPort";
    public static readonly string regInstallationName = "InstallationName";
    public static readonly string regInstallationDescription = "InstallationDesc";
  }
}
