/*
 * Supplies a social view with gallery images and friends taken from shared sample data.
 */
using System.Collections.Generic;

namespace UXDivers.Norvivo.Mirimex
{
	public class SocialViewModel
	{
		public SocialViewModel()
		{}

		public List<string> Images => SampleData.SocialImageGalleryItems;
		public List<User> Friends => SampleData.Friends;
	}
}
