/*
 * Exposes the Android push sender id, read once from Keys when the class is first used.
 */
namespace UXDivers.Norvivo.Mirimex
{
	public static class PushNotifications_Constants
	{
		public static readonly string SenderID = Keys.AndroidSenderID;
	}
}
