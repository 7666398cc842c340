/*
 * Holds fixed data for the sample screens: Post and Product records and static lists of users,
 * gallery image names, posts, comments, chat messages and products. Posts and messages take names
 * and avatars from Friends by index. This works because static field initialisers run in text
 * order, so Friends must stay above every list that reads it.
 */
using System.Collections.Generic;

namespace UXDivers.Norvivo.Mirimex
{
	public class Post
	{
		public string Title { get; set; }
		public string Body { get; set; }
		public string Section { get; set; }
		public string Author { get; set; }
		public string Avatar { get; set; }
		public string BackgroundImage { get; set; }
		public string Quote { get; set; }
		public string QuoteAuthor { get; set; }
		public string When { get; set; }
		/// <summary>
		/// Likes and Followers hold counts as text, such as "77", so they need parsing before any
		/// arithmetic.
		/// </summary>
		public string Likes { get; set; }
		public string Followers { get; set; }
	}

	public class Product
	{
		public string Name { get; set; }
		public string Image { get; set; }
		/// <summary>
		/// Price is preformatted text that includes its currency sign, e.g. "$49.00".
		/// </summary>
		public string Price { get; set; }
		public string Description { get; set; }
		public string Manufacturer { get; set; }
		/// <summary>
		/// Set per product (180 and 140 below), so thumbnails can differ in height.
		/// </summary>
		public double ThumbnailHeight { get; set; }
	}

	/// <summary>
	/// Fixed content for the sample screens.
	/// </summary>
	public static class SampleData
	{
		/// <summary>
		/// Three users. Other lists refer to them by index 0 to 2, so reordering them changes who
		/// wrote each post and message, and removing one makes those indexes throw during type
		/// initialisation.
		/// </summary>
		public static List<User> Friends = new List<User>
		{
			new User("Pat Rivera", "friend_thumbnail_0.jpg"),
			new User("Sam Okafor", "friend_thumbnail_1.jpg"),
			new User("Lee Moreau", "friend_thumbnail_2.jpg")
		};

		public static List<string> SocialImageGalleryItems = new List<string>
		{
			"social_gallery_0.jpg",
			"social_gallery_1.jpg",
			"social_gallery_2.jpg"
		};

		/// <summary>
		/// Each post copies Author and Avatar from one friend and QuoteAuthor from another. For
		/// example, the first post has Friends[0] as author and Friends[1] as quote author.
		/// </summary>
		public static List<Post> Posts = new List<Post>
		{
			new Post { Title = "Designing for small screens", Section = "DESIGN", Author = Friends[0].Name, Avatar = Friends[0].Avatar,
				BackgroundImage = "article_image_0.jpg", When = "2 hours ago", Likes = "77", Followers = "22",
				Body = "Start from the content and let the layout follow it.",
				Quote = "Less, but better.", QuoteAuthor = Friends[1].Name },
			new Post { Title = "A week at the expo", Section = "EVENTS", Author = Friends[1].Name, Avatar = Friends[1].Avatar,
				BackgroundImage = "article_image_1.jpg", When = "yesterday", Likes = "41", Followers = "9",
				Body = "Three halls, forty stands and a lot of coffee.",
				Quote = "Come for the talks, stay for the people.", QuoteAuthor = Friends[2].Name },
			new Post { Title = "Notes from the keynote", Section = "TALKS", Author = Friends[2].Name, Avatar = Friends[2].Avatar,
				BackgroundImage = "article_image_2.jpg", When = "3 days ago", Likes = "102", Followers = "31",
				Body = "The keynote looked at the year ahead for the industry.",
				Quote = "Ship early, listen often.", QuoteAuthor = Friends[0].Name }
		};

		/// <summary>
		/// Comments pass an empty title and keep their text in the body. The priority and flag
		/// arguments are the same for every entry.
		/// </summary>
		public static List<Message> Comments = new List<Message>
		{
			new Message("c1", Friends[1], 1, false, "1 hour ago", "", "Great read, thanks for sharing.", false, false),
			new Message("c2", Friends[2], 1, false, "30 minutes ago", "", "I was there too, it was worth it.", false, false)
		};

		/// <summary>
		/// Messages alternate between Friends[0] and Friends[1], m1 to m4. When is a clock-time
		/// string, not a DateTime, so it sorts only as text.
		/// </summary>
		public static List<Message> ChatMessagesList = new List<Message>
		{
			new Message("m1", Friends[0], 1, false, "10:02", "", "Are you at the conference today?", false, false),
			new Message("m2", Friends[1], 1, false, "10:04", "", "Yes, I am at hall B.", false, false),
			new Message("m3", Friends[0], 1, false, "10:05", "", "See you at the keynote then.", false, false),
			new Message("m4", Friends[1], 1, false, "10:06", "", "Deal!", false, false)
		};

		public static List<Product> Products = new List<Product>
		{
			new Product { Name = "Conference Backpack", Image = "product_item_0.jpg", Price = "$49.00", ThumbnailHeight = 180,
				Manufacturer = "Event Store", Description = "A water resistant backpack with a padded laptop sleeve." },
			new Product { Name = "Travel Mug", Image = "product_item_1.jpg", Price = "$15.00", ThumbnailHeight = 140,
				Manufacturer = "Event Store", Description = "Keeps coffee hot through the longest session." }
		};
	}
}
