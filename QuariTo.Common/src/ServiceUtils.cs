namespace QuariTo.Common
{
  using System;
  using System.ServiceProcess;

  public static class ServiceUtils
  {
    public static Boolean ServiceIsStarted(IComputer c, String name)
    {
      using (ServiceController sc = new ServiceController(name, c.Name))
      {
        return sc.Status == ServiceControllerStatus.Running;
      }
    }

    public static Boolean StartService(IComputer c, String name, TimeSpan timeout)
    {
      using (ServiceController sc = new ServiceController(name, c.Name))
      {
        try
        {
          if (sc.Status != ServiceControllerStatus.Running)
          {
            sc.Start();
            sc.WaitForStatus(ServiceControllerStatus.Running, timeout);
          }

          return true;
        }
        catch
        {
          return false;
        }
      }
    }

    public static Boolean StopService(IComputer c, String name, TimeSpan timeout)
    {
      using (ServiceController sc = new ServiceController(name, c.Name))
      {
        try
        {
          if (sc.Status != ServiceControllerStatus.Stopped)
          {
            sc.Stop();
            sc.WaitForStatus(ServiceControllerStatus.Stopped, timeout);
          }

          return true;
        }
        catch
        {
          return false;
        }
      }
    }
  }
}
