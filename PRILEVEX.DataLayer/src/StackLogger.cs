using System;
using System.Diagnostics;

namespace PRILEVEX.DataLayer
{
    /// <summary>
    /// Installer trail: each step is written to the console with the method that tracked it, taken
    /// from the stack (the caller of DbInstall.Track).
    /// </summary>
    public class StackLogger
    {
        public void Track(string message)
        {
            var method = new StackFrame(2).GetMethod();
            Console.WriteLine("{0:HH:mm:ss} {1}.{2}{3}", DateTime.Now, method.DeclaringType.Name, method.Name,
                message == null ? "" : ": " + message);
        }
    }
}
