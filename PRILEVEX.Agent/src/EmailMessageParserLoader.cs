using System;
using System.IO;
using System.Reflection;

namespace PRILEVEX.Agent
{
    /// <summary>
    /// Picks the parser assembly that matches the mail server version and creates its parser for
    /// one fork.
    /// </summary>
    public static class EmailMessageParserLoader
    {
        const string constEmailMessageParser2003AssemblyName = "PRILEVEX.AgentParser2003.dll";
        const string constEmailMessageParser2007AssemblyName = "PRILEVEX.AgentParser2007.dll";
        /// <summary>
        /// 2010 uses the same file name as 2007.
        /// </summary>
        const string constEmailMessageParser2010AssemblyName = "PRILEVEX.AgentParser2007.dll";
        const string constEmailMessageParserNamespace = "PRILEVEX.AgentParser.EmailMessageParser";

        /// <summary>
        /// The parser type must have a public constructor that takes a single fork. A missing type
        /// or constructor throws at creation.
        /// </summary>
        public static IEmailMessageParser LoadParser(TransportAgentTypeEnum type, IEmailMessageFork fork)
        {
            Assembly assembly = LoadAssembly(type);
            Type t = assembly.GetType(constEmailMessageParserNamespace);
            return (IEmailMessageParser)Activator.CreateInstance(t, new object[] { fork });
        }

        /// <summary>
        /// Resolves the file against the current directory, not the location of this assembly.
        /// </summary>
        private static Assembly LoadAssembly(TransportAgentTypeEnum type)
        {
            FailLogA.Log("Attempting to dynamically load asembly of type " + type + " from directory " + Environment.CurrentDirectory);

            switch (type)
            {
                case TransportAgentTypeEnum.Exchange2003:
                    return Assembly.LoadFile(Path.Combine(Environment.CurrentDirectory, constEmailMessageParser2003AssemblyName));
                case TransportAgentTypeEnum.Exchange2007:
                    FailLogA.Log("Full path is" + Path.Combine(Environment.CurrentDirectory, constEmailMessageParser2007AssemblyName));
                    return Assembly.LoadFile(Path.Combine(Environment.CurrentDirectory, constEmailMessageParser2007AssemblyName));
                case TransportAgentTypeEnum.Exchange2010:
                    FailLogA.Log("Full path is" + Path.Combine(Environment.CurrentDirectory, constEmailMessageParser2007AssemblyName));
                    return Assembly.LoadFile(Path.Combine(Environment.CurrentDirectory, constEmailMessageParser2007AssemblyName));
                default:
                    throw new Exception("Unknown ClientDataEmailProcessingOriginEnum value");
            }
        }

    }
}
