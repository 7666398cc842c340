using System.Net.Http;
using Microsoft.WindowsAzure.MobileServices;

namespace UXDivers.Norvivo.Mirimex
{
	//  Provides a common location for creating and initializing the Azure Mobile Apps Client.
	public static class MobileServiceClientFactory
	{
        public static MobileServiceClient CreateClient()
        {
            // Each call returns a separate client pointed at Keys.ApplicationURL.
            return new MobileServiceClient(Keys.ApplicationURL);
        }

        /// <summary>
        /// Handlers wrap every HTTP request the client makes, in the order given.
        /// </summary>
        public static MobileServiceClient CreateClient(params HttpMessageHandler[] handlers)
        {
            return new MobileServiceClient(Keys.ApplicationURL, handlers);
        }
	}
}
