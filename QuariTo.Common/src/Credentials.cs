namespace QuariTo.Common
{
  using System;
  using System.Net;

  public enum CredentialsTypeEnum
  {
    Simple,
    Domain,
  }

  [Serializable]
  public class Credentials : ICredentials
  {
    private CredentialsTypeEnum _type;
    private string _userName;
    private string _password;
    private string _domain = "";

    public Credentials(CredentialsTypeEnum type, string userName, string password)
    {
      _type = type;
      _userName = userName;
      _password = password;
    }

    public Credentials(CredentialsTypeEnum type, string userName, string password, string domain)
      : this(type, userName, password)
    {
      _domain = domain;
    }

    public CredentialsTypeEnum Type
    {
      get
      {
        return _type;
      }
    }

    public string UserName
    {
      get
      {
        return _userName;
      }
    }

    public string Password
    {
      get
      {
        return _password;
      }
    }

    public string Domain
    {
      get
      {
        return _domain;
      }
    }

    public string Descriptor
    {
      get
      {
        string res = Convert.ToString((int)_type) + "|" + _userName + "|" + _password;

        if (_type == CredentialsTypeEnum.Domain)
          res = res + "|" + _domain;

        return Encryption.EncryptString(res);
      }
    }

    public static ICredentials GetCredentials(string descriptor)
    {
      descriptor = Encryption.DecryptString(descriptor);
      
      String[] tokens = descriptor.Split('|');

      if (tokens.Length < 3)
        throw new InvalidSecurityDescriptorException();

      CredentialsTypeEnum type = (CredentialsTypeEnum)Convert.ToInt32(tokens[0]);

      if ((type == CredentialsTypeEnum.Domain) && (tokens.Length < 4))
        throw new InvalidSecurityDescriptorException();

      string userName = tokens[1];
      int passwordEnd = type == CredentialsTypeEnum.Domain ? tokens.Length - 1 : tokens.Length;
      string password = String.Join("|", tokens, 2, passwordEnd - 2);
      string domain = type == CredentialsTypeEnum.Domain ? tokens[tokens.Length - 1] : "";

      return new Credentials(type, userName, password, domain);
    }

    public NetworkCredential GetNetworkCredential()
    {
      switch (_type)
      {
        case CredentialsTypeEnum.Domain:
          return new NetworkCredential(_userName, _password, _domain);

        case CredentialsTypeEnum.Simple:
          return new NetworkCredential(_userName, _password);
      }

      throw new Exception("Invalid credentials type");
    }
  }
}
