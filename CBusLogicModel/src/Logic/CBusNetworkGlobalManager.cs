/*
 * Caches C-Bus networks for the whole process so that each project name and network address pair
 * is built only once, and later requests get the same instance back. One shared lock guards the
 * cache for lookup, filtering by project and reloading. When a project's XML changes, every cached
 * network of that project reloads from its own full path.
 */
using System;
using System.Collections.Generic;
using SharpLogger;

namespace CBusLogicModel.Logic
{
    /// <summary>
    /// This class is used to manage data at application global level.
    /// For instance, avoid loading twice the same data.
    /// </summary>
    public static class CBusNetworkGlobalManager
    {

        /// <summary>
        /// Holds each network that GetNetwork creates; entries are added but never removed here.
        /// </summary>
        private static List<CBusNetwork> loadedCBusNetworks = new List<CBusNetwork>();
        private static object threadLock = new object();


        public static void SetCGateConnection( string ipAddr = "127.0.0.1", int port = 20123, bool sslLink = true )
        {
            Log.Debug( "----Set Cgate Connection to " + ipAddr );
            // The returned connection is not kept here.
            CGateCommunicatorFactory.GetConnection( ipAddr, port, sslLink );
        }

        public static ICBusNetwork GetNetwork(string strProject, string strNetworkAddress, bool bIncludeImages = true)
        { 
            lock ( threadLock )
            {
            // A cached match is returned as it is, whatever bIncludeImages is now.
            foreach (CBusNetwork net in loadedCBusNetworks)
            {
                if ((net.NetworkAddress == strNetworkAddress) &&
                    net.ProjectName == strProject)
                    return net;
            }
            CBusNetwork network = new CBusNetwork(strProject, strNetworkAddress, bIncludeImages);
            network.NetworkAddress = strNetworkAddress;
            int address;
            // For example, "12" sets AddressAsInt to 12, while "abc" throws before the network is
            // added to the cache.
            if (System.Int32.TryParse(strNetworkAddress, out address))
            {
                network.AddressAsInt = address;
            }
            else
            {
                throw new Exception("Wrong network address!");
            }
            loadedCBusNetworks.Add(network);
            return network;
            }
        }



        private static List<ICBusNetwork> GetNetworks( String strProject )
        {
            List<ICBusNetwork> lstNets;

            lock ( threadLock )
            {
                lstNets = new List<ICBusNetwork>();
                foreach ( CBusNetwork net in loadedCBusNetworks )
                {
                    if ( net.ProjectName == strProject )
                    {
                        lstNets.Add( net );
                    }
                }
            }
            return lstNets;
        }


        public static void OnProjectXMLChanged(String ProjectName )
        {
            lock ( threadLock )
            {
                // C# locks are reentrant, so this nested lock on the same thread does not
                // deadlock; GetNetwork callers wait until every reload ends.
                List<ICBusNetwork> nets = GetNetworks( ProjectName );
                foreach ( ICBusNetwork net in nets )
                {
                    net.LoadXMLData( net.FullPath );
                }
            }
        }
    }
}
