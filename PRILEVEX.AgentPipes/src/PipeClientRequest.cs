using System;
using System.Linq;
using System.IO.Pipes;
using System.Threading;
using PRILEVEX.Agent;

namespace PRILEVEX.AgentPipes
{
    /** <summary>
     * This class is used internally to process a client request on a separate thread. 
     * Don't need to instantiate.
     * 
     * The caller passes in a PipeClientRequest instance along with 
     * data which will be sent to the specified named pipe. The thread then
     * creates a pipe client and sends a request on the pipe. The result
     * of the request can be obtained from the Result property.
     * 
     * This class also has an Event that can be waited upon to determine when the
     * pipe request has finished.
     * </summary>
     */
    public class PipeClientAsyncRequestHandler
    {
        private PipeClientRequest _request; 
        private AutoResetEvent _evt;
        private byte[] _result;

        /** <summary>
         * Constructor
         * 
         * <param name="request">the PipeClientRequest instance used to make a pipe request</param>
         * </summary>
         */
        public PipeClientAsyncRequestHandler(PipeClientRequest request)
        {
            // Starts unsignaled so WaitOne blocks until Execute finishes; an auto-reset event
            // wakes only one waiter, so only one caller should wait on it.
            _evt = new AutoResetEvent(false);
            _request = request;
            _result = null;
        }

        /** <summary>
         * Get method to retrieve the result from the request
         * </summary>
         */
        public byte[] Result
        {
            get { return _result; }
        }

        /** <summary>
         * Event that can be waited upon to determine when the pipe request
         * has finished
         * </summary>
         */ 
        public AutoResetEvent Event
        {
            get { return _evt; }
        }

        /** <summary>
         * Executes the request
         * </summary>
         * <param name="data">the data to be sent to the named pipe</param>
         */
        public void Execute(object data)
        {
            try
            {
                // Exceptions are swallowed so the event is always set; a failed request leaves
                // Result null rather than hanging the waiting thread.
                _result = _request.Request((byte[])data);
            }
            catch
            {
            }
            finally
            {
                // Release the other thread waiting for a result
                _evt.Set();
            }
        }
    }

    /** <summary>
     * Client class to send requests to applications we create that
     * run as a named pipe server.
     * 
     * The request is synchronous and will block until a result
     * is reported back or an error is reported.
     * 
     * RequestAsync runs the request on another thread and waits for
     * the response only until the given timeout elapses. Use PipeStreamEx
     * end points in order to use this method.
     * </summary>
     */
    public class PipeClientRequest
    {
        // Number of times to attempt to connect to the pipe
        private const int ATTEMPTS = 2;
        // Wait 1 second for each connection attempt
        private const int WAIT_TIME = 1000;

        private string _computerName;
        private string _pipeName;

        /** <summary>
         * Constructor
         * 
         * <param name="computerName">the name of the computer where the named pipe is running,
         * use "." if it is the local machine</param>
         * <param name="pipeName">the pipe name</param>
         * </summary>
         */
        public PipeClientRequest(string computerName, string pipeName)
        {
            _computerName = computerName;
            _pipeName = pipeName;
        }

        /** <summary>
         * Sends a request to the named pipe server
         * </summary>
         * <param name="data">data to send to the named pipe server</param>
         * <returns>the result from the server</returns>
         */
        public byte[] Request(byte[] data)
        {
            using (NamedPipeClientStream client = 
                new NamedPipeClientStream(_computerName, _pipeName, PipeDirection.InOut))
            {
                // Two attempts, each allowing one second to connect, so an unreachable server
                // costs about two seconds before null is returned.
                for (int i = 1; i <= ATTEMPTS; i++)
                {
                    try
                    {
                        client.Connect(WAIT_TIME);

                        // Disposing the wrapper after the reply is read; the outer using disposes
                        // the client itself when the method returns.
                        using (PipeStreamEx stream = new PipeStreamEx(client))
                        {
                            stream.Write(data);
                            
                            // Any failure reading the reply falls to the catch below and triggers
                            // the next attempt on the same client stream, so the request data can
                            // be written a second time.
                            return stream.Read();
                        }
                    }
                    catch
                    {
                    }
                }
            }
            // Null means every attempt failed; callers cannot tell a connection failure from a
            // server error.
            return null;
        }

        /** <summary>
         * Sends a request to the named pipe server asynchronously
         * </summary>
         * <param name="data">data to send to the named pipe server</param>
         * <param name="timeout">a TimeSpan of how long to wait for the
         * server to respond</param>
         * <returns>the result from the server</returns>
         */
        public byte[] RequestAsync(byte[] data, TimeSpan timeout)
        {
            // Call Request() asynchronously
            PipeClientAsyncRequestHandler handler = new PipeClientAsyncRequestHandler(this);
            ThreadPool.QueueUserWorkItem(
                new WaitCallback(handler.Execute), data);

            // Wait until Execute() returns or the timeout elapses
            if (!handler.Event.WaitOne(timeout))
            {
                throw new TimeoutException(
                    "Timeout processing PipeClientRequest");                    
            }

            // Reached only after Execute has set the event, so Result is final here; null still
            // means the request failed.
            return handler.Result;
        }
    }
}
