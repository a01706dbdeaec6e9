namespace QuariTo.Common
{
  using System;

  public class InvalidSecurityDescriptorException: Exception
  {
    public InvalidSecurityDescriptorException()
    {
    }
  }
}
