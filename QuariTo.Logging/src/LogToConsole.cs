using System;
using System.IO;
using System.Linq;

namespace QuariTo.Logging
{
    /// <summary>
    /// A simple log object that logs to the console
    /// </summary>
    public class LogToConsole : ILogStuff
    {

        FileStream _outputStream;
        StreamWriter _writer;
        /// <summary>
        /// This captures the console writer at construction, before the constructor's SetOut
        /// replaces it.
        /// </summary>
        TextWriter _saveOutput = Console.Out;


        public bool IsDebugEnabled { get; set; }

        /// <summary>
        /// the no-arg constructor
        /// </summary>
        public LogToConsole()
        {
            IsDebugEnabled = false;
        }

        /// <summary>
        /// The standard constructor. Log to a file instead of the console
        /// </summary>
        /// <param name="fileName">The name of the log file</param>
        public LogToConsole(string fileName)
        {
            // open the file
            try
            {
                // Append creates the file if it is missing and keeps existing content.
                _outputStream = new FileStream(fileName, FileMode.Append, FileAccess.Write);
                _writer = new StreamWriter(_outputStream);
                // With AutoFlush each line reaches the file at once, without waiting for the
                // writer to be flushed or closed.
                _writer.AutoFlush = true;
                // This redirects Console output for the whole process, so every Console.WriteLine
                // anywhere, including Log here, goes to the file.
                Console.SetOut(_writer);
            }
            catch (Exception e)
            {
                // SetOut is the last step, so on failure these lines still go to the original
                // console.
                Console.WriteLine("Unable to open file");
                Console.WriteLine(e.Message);
            }
        }



        /// <summary>
        /// The logging constructor.
        /// </summary>
        /// <param name="isDebugEnabled">whether to log Debug() calls</param>
        public LogToConsole(bool isDebugEnabled)
        {
            IsDebugEnabled = isDebugEnabled;
        }



        /// <summary>
        /// Log the message object to the console
        /// </summary>
        /// <param name="message">the object</param>
        public void Log(String message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// Log the message object to the console
        /// </summary>
        /// <param name="format">the string format</param>
        /// <param name="parameters">the string parameters</param>
        public void Log(string format, params object[] parameters)
        {
            // A placeholder index beyond the parameters throws FormatException.
            Console.WriteLine(format, parameters);
        }

        /// <summary>
        /// Debug logs a message by calling the class’s Log method, but only when IsDebugEnabled is set.
        /// </summary>
        /// <param name="message">the debug message</param>
        public void Debug(string message)
        {
            if (IsDebugEnabled)
            {
                Log(message);
            }
        }

        /// <summary>
        /// Debug logs a message by calling the class’s Log method, but only when IsDebugEnabled is set.
        /// </summary>
        /// <param name="format">the debug string format</param>
        /// <param name="parameters">the debug parameters</param>
        public void Debug(string format, params object[] parameters)
        {
            // The check comes first, so disabled debug calls do no formatting.
            if (IsDebugEnabled)
            {
                Log(format, parameters);
            }
        }

    }
}
