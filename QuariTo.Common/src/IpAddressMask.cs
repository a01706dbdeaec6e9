namespace QuariTo.Common
{
  using System;
  using System.Net;

  public class IpAddressMask: IIpAddressMask
  {
    private IPAddress _ipAddress;
    private IPAddress _mask;

    public IpAddressMask(IPAddress ipAddress, IPAddress mask)
    {
      _ipAddress = ipAddress;
      _mask = mask;
    }

    public IPAddress IpAddress 
    { 
      get
      {
        return _ipAddress;
      }

      set
      {
        _ipAddress = value;
      }
    }

    public IPAddress Mask 
    { 
      get
      {
        return _mask;
      }

      set
      {
        _mask = value;
      }
    }

    public Boolean HasMask
    {
      get
      {
        return _mask != null;
      }
    }

    public Boolean IsInRange(IPAddress ipAddress)
    {
      try
      {
        if (!HasMask)
          return _ipAddress.Equals(ipAddress);

        byte[] addrBytes = _ipAddress.GetAddressBytes();
        byte[] targetBytes = ipAddress.GetAddressBytes();

        if (addrBytes.Length != targetBytes.Length)
          return false;

        byte[] res = Multibyte.And(targetBytes, _mask.GetAddressBytes());
          
        return Multibyte.Compare(res, addrBytes);
      }
      catch
      {
        return false;
      }
    }
  }
}
