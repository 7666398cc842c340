using Microsoft.WindowsAzure.MobileServices;
using UXDivers.Norvivo.Mirimex;

namespace UXDivers.Norvivo
{
	public static class NorvivoSdk
	{
		/// <summary>
		/// One client for the account lookups, made once by the factory.
		/// </summary>
		public static MobileServiceClient DefaultClient { get; } = MobileServiceClientFactory.CreateClient();
	}
}
