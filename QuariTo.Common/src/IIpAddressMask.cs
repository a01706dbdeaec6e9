namespace QuariTo.Common
{
  using System.Net;

  public interface IIpAddressMask
  {
    IPAddress IpAddress { get; set; }
    IPAddress Mask { get; set; }
    bool HasMask { get; }

    bool IsInRange(IPAddress ipAddress);
  }
}
