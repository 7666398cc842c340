using Akavache;


using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.Sync;

using Plugin.Settings;

using Newtonsoft.Json;

using Humanizer;

namespace UXDivers.Norvivo.Mirimex
{
	//Inbox
	public class MessageInbox
	{
		public MessageInbox()
		{

		}

		[JsonProperty(PropertyName = "id")]
		public string id { get; set; }

		public string UserID { get; set; }
		public string MessageTitle { get; set; }
		public string Message { get; set; }
		public string Brand { get; set; }


		public DateTime MessageCreated { get; set; }
		public DateTime MessageSchedule { get; set; }

		/// <summary>
		/// Holds the server's row version so that updates can detect conflicting edits.
		/// </summary>
		[Version]
		public string Version { get; set; }

		/// <summary>
		/// Azure Mobile Apps fills this from the server's updatedAt system column; it is set by the
		/// backend, not by the app.
		/// </summary>
		[UpdatedAt]
		public DateTimeOffset updatedAt { get; set; }
	}

	//Message data
	public static class MessageData
	{


		public static ObservableCollection<Message> MessageList = new ObservableCollection<Message>();
		public static string[] Names = new string[] { "Notification" };
		public static List<string> UsersImagesList = new List<string>() { "MessageIcon.jpg" };
		public static List<User> Users = new List<User>() { new User(Names[0], UsersImagesList[0]) };
		public static List<User> Friends = Users;

		/// <summary>
		/// Clears the shared list before awaiting the fetch, so bound views show it empty until the
		/// messages arrive. The result is always true.
		/// </summary>
		public async static Task<bool> LoadData(bool syncItems)
		{
			// Clear the list first.
			MessageData.MessageList.Clear();

			// Get the default DataManager instance
			MessageManager myManager = MessageManager.DefaultManager;

			// Get the list of MessageInbox; a failed sync or query gives null, shown as an empty list.
			foreach (MessageInbox item in await myManager.GetMessagesAsync(syncItems) ?? Enumerable.Empty<MessageInbox>())
			{
				// The reference time is read again for each message, so every relative date is
				// measured against the moment it is formatted.
				DateTime dt = DateTime.Now;

				// This will translate into relative dates, i.e. 2 days ago if the day stored is 3 days ago from current date.
				var relativeDateString = item.MessageCreated.Humanize(false, dt, null);


				// Every message is attributed to the single "Notification" sender, since Friends
				// is the same list as Users.
				MessageData.MessageList.Add(new Message(item.id, MessageData.Friends[0], 1, false, relativeDateString,

													 item.MessageTitle, item.Message, false, false));
			}

			return true;
		}
		
	}//MessageData
}
