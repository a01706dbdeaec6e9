using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;

namespace QuariTo.Common
{
	public static class RemoteUtils
	{
        public static object Connect(IComputer computer, Type type, bool useNetSecurity)
        {
            // If the channel has not already been registered
            if(!ChannelAlreadyRegistered(type.ToString()))
            {
                // Register a client channel
                ChannelServices.RegisterChannel(new TcpClientChannel(type.ToString(), null), useNetSecurity);
            }

            // Connect to the correct object
            object obj = Activator.GetObject(type, String.Format("tcp://{0}:{1}/{2}", computer.Name, computer.Port, type));
            // GetObject builds a proxy without contacting the server, so this check confirms only
            // that a proxy was produced, not that the remote end answers.
            if(!RemotingServices.IsTransparentProxy(obj))
                throw new Exception(String.Format("Failed to obtain remoting object '{0}'", type.ToString()));

            return obj;
        }
        private static bool ChannelAlreadyRegistered(string channelName)
        {
            foreach(IChannel channel in ChannelServices.RegisteredChannels)
                if(channel.ChannelName.Equals(channelName))
                    return true;
            return false;
        }
	}
}
