using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace UXDivers.Norvivo.Mirimex
{
	public class Keys
	{
		public Keys ()
		{
		}

        public readonly static string ApplicationURL = "http://eventapp.example/";
        /// <summary>
        /// Bare host name with no scheme or slash, because ConnectivityService passes it to
        /// IsRemoteReachable as the host to probe.
        /// </summary>
        public readonly static string ApplicationMobileService = "eventapp.example";
        public readonly static string ApplicationKey = string.Empty;
        
        //Insights Key
        public readonly static string InsightsKey = "YOUR_INSIGHTS_KEY";

        //Website for Data Export
        public readonly static string WebsiteURL = "http://eventsite.example/";
        public readonly static string WebsiteHandlers = "http://eventsite.example/handlers/";
        /// <summary>
        /// Static initializers run in declaration order, so WebsiteHandlers must stay above this
        /// line or it concatenates as null. Callers append the id, so id 42 gives
        /// ...delegate-image.aspx?maxwidth=50&amp;maxheight=50&amp;id=42.
        /// </summary>
        public readonly static string WebsiteGetProfileimage = WebsiteHandlers+"delegate-image.aspx?maxwidth=50&maxheight=50&id="; //pls pass id
        /// <summary>
        /// Like the line above, the id goes straight after id=.
        /// </summary>
        public readonly static string SpeakerProfileimage = "https://media.example/event/handlers/get-speaker-photo.aspx?id="; //pls pass id
        public readonly static string ExhibitorLogoimage = "https://media.example/event/handlers/get-exhibitor-logo.aspx?id="; //pls pass id

        //Push Notificaitions
        //1. Registering devices for push notifications
        //2. Managing device registrations
        //3. Sending notifications (either to a specific device or to devices subscribed to a category)
        //4. Auditing notification operations
        //5. Obtaining notification status http://go.microsoft.com/fwlink/p/?LinkId=266582
        #region Azure Notification Hubs Config
        public readonly static string PushNotificationConnectionString = "Endpoint=sb://eventhub.example/;SharedAccessKeyName=DefaultFullSharedAccessSignature;SharedAccessKey=YOUR_SHARED_ACCESS_KEY";
        public readonly static string NotificationHubPath = "XChange";
        public readonly static string AndroidSenderID = "YOUR_SENDER_ID";//GCM_CALLBACK dashcode.google.com via azure
        #endregion

        //Sync alerts
        public readonly static string SyncErrorTitle = "Sync error";
        public readonly static string OK = "OK";
	}
}
