using System;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace QuariTo.Common
{
    public static class IpUtils
    {
        public static bool IsInternal(IPAddress ip)
        {
            if ( ip.Equals( IPAddress.Any ) || ip.Equals( IPAddress.None ) )
                return true;

            string	ipStr = ip.ToString();

            // The prefixes cover 127/8, 10/8, 172.16/12 (172.16 to 172.31) and 192.168/16; other
            // IPv6 addresses are treated as external.
            if ( ipStr.Equals("::1")          || //IP6, will it be NAT'ed? may fail on non-NAT network interfaces
                 ipStr.StartsWith("127.")     || //loopback address
                 ipStr.StartsWith("10."     ) || //Class A Private IP Block
                 ipStr.StartsWith("172.16."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.17."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.18."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.19."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.20."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.21."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.22."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.23."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.24."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.25."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.26."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.27."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.28."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.29."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.30."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("172.31."  )  || //Class B Private IP Blocks
                 ipStr.StartsWith("192.168.") )    //Class C Private IP Block
                 return true;

            return false;
        }

        /// <summary>
        /// Reverses the IP to a -> z naming convention used in DNS lookups
        /// </summary>
        public static string Reverse(IPAddress ip)
        {
            StringBuilder	  sb = new StringBuilder();
            string[]	arrIp;

            switch (ip.AddressFamily)
            {
                case AddressFamily.InterNetwork:
                    arrIp = ip.ToString().Split( '.' );
                    Array.Reverse( arrIp );

                    foreach ( string s in arrIp )
                    {
                        if ( sb.Length > 0 ) sb.Append( "." );
                        sb.Append( s );
                    }
                    break;

                case AddressFamily.InterNetworkV6:
                    // Each remaining hex character of the text form becomes one label; a
                    // compressed form like ::1 gives fewer labels, not the full 32 nibbles.
                    char[] arrChr = ip.ToString().Replace( ":", "" ).Replace( ".", "" ).ToCharArray();
                    Array.Reverse( arrChr );

                    foreach ( char c in arrChr )
                    {
                        if ( sb.Length > 0 ) sb.Append( "." );
                        sb.Append( c );
                    }
                    break;

                default:
                    sb.Append( ip.ToString() );
                    break;
            }
            return sb.ToString();
        }

        public static IPAddress GetExternalIp()
        {
            return GetExternalIp( Dns.GetHostName() );
        }

        public static IPAddress GetExternalIp( string hostName )
        {
            IPHostEntry     ipE = Dns.GetHostByName(hostName);
            IPAddress[]		aIp = ipE.AddressList;

            if (aIp.Length == 0)
                return IPAddress.None;

            // The first non-internal address wins; if all are internal the first listed is
            // returned.
            foreach ( IPAddress ip in aIp )
            {
                if (!IsInternal( ip )) 
                    return ip;
            }

            return aIp[0];
        }
    }
}
