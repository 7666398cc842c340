/*
 * Reports connectivity by checking whether the configured mobile service host can be reached
 * remotely.
 */
using System;
using System.Threading.Tasks;
using Plugin.Connectivity;

namespace UXDivers.Norvivo.Mirimex
{
	public class ConnectivityService
	{
		public ConnectivityService ()
		{
		}

		public static async Task<bool> IsConnected()
		{
			// Probes port 80 with a 5000 millisecond timeout.
			return await CrossConnectivity.Current.IsRemoteReachable (Keys.ApplicationMobileService, 80, 5000);
		}
	}
}
