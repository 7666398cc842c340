/*
 * Defines read-only User and Message records used by the sample chat and comment lists.
 */
namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// Name and Avatar are fixed at construction; SampleData passes image file names as Avatar.
	/// </summary>
	public class User
	{
		public User(string name, string avatar)
		{
			Name = name;
			Avatar = avatar;
		}

		public string Name { get; }
		public string Avatar { get; }
	}

	public class Message
	{
		public Message(string messageId, User from, int priority, bool isRead, string when, string title, string body, bool hasAttachment, bool isStarred)
		{
			MessageID = messageId;
			From = from;
			When = when;
			Title = title;
			Body = body;
		}

		public string MessageID { get; }
		public User From { get; }
		public string When { get; }
		public string Title { get; }
		public string Body { get; }
	}
}
