/*
 * Exposes the fixed sample posts for binding.
 */
using System.Collections.Generic;

namespace UXDivers.Norvivo.Mirimex
{
	public class PostsViewModel
	{
		/// <summary>
		/// Returns the shared SampleData list itself, not a copy.
		/// </summary>
		public List<Post> PostsList => SampleData.Posts;
	}
}
