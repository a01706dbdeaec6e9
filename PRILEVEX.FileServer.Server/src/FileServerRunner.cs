/*
 * Hosts FileServer over WCF with a BasicHttpBinding endpoint named ep1 on port 8001 under path
 * FileServerService. Main runs it as a console program until Enter is pressed, while StartService
 * and StopService let other code start and stop a host held in a static field. Both routes set the
 * static FileServer.BasePath before opening, because every service instance reads it.
 */
using System;
using System.ServiceModel;
using ObdeRen.LoggingAndExceptions;
using PRILEVEX.Logging;

namespace PRILEVEX.FileServer.Server
{
  public class FileServerRunner
  {
    /// <summary>
    /// Set only by StartService; Main keeps its host in a local variable.
    /// </summary>
    private static ServiceHost ServiceHost;

    public static void Main(string[] args)
    {
      if(args.Length < 1)
      {
        Console.WriteLine("Usage: <exe> <local-path-for-files> [<ip-address>]");
        return;
      }
      FileServer.BasePath = args[0];

      // With no address argument the host listens on localhost.
      var ip = (args.Length > 1) ? args[1] : "localhost";

      var address = "http://" + ip + ":8001/FileServerService";

      Console.WriteLine("Starting service " + address);
      var baseAddress = new Uri(address);

      using(var serviceHost = new ServiceHost(typeof (FileServer), baseAddress))
      {
        // Mono's ServiceHost adds no default endpoints.
        serviceHost.AddServiceEndpoint(typeof(FileServerContract), new BasicHttpBinding(), "ep1");
        serviceHost.Open();
        Console.WriteLine("The streaming service is ready.");
        Console.WriteLine("Press <ENTER> to terminate service.");
        Console.WriteLine();
        // Blocks until Enter; leaving the using block disposes and so closes the host.
        Console.ReadLine();
      }
    }

    public static void StartService(string storagePath, string ip = "localhost")
    {
      FileServer.BasePath = storagePath;

      var address = "http://" + ip + ":8001/FileServerService";

      MftContext.GenericContext("Starting service at " + address).Log();
      MftContext.GenericContext("WebUi storage path is " + storagePath).Log();

      var baseAddress = new Uri(address);

      ServiceHost = new ServiceHost(typeof (FileServer), baseAddress);
      ServiceHost.AddServiceEndpoint(typeof(FileServerContract), new BasicHttpBinding(), "ep1");
      ServiceHost.Open();
    }

    public static void StopService()
    {
      if(ServiceHost != null)
      {
        // Allows ten seconds for open calls to finish, then Abort tears down anything still left.
        ServiceHost.Close(new TimeSpan(0, 0, 10));
        ServiceHost.Abort();
      }
    }
  }
}
