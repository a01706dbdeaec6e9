namespace QuariTo.Common
{
  using System.Net;

  public interface ICredentials
  {
    CredentialsTypeEnum Type { get; }

    string UserName { get; }
    string Password { get; }
    string Domain { get; }
    string Descriptor { get; }

    NetworkCredential GetNetworkCredential();
  }
}
