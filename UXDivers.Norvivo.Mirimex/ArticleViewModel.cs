/*
 * Wraps one post for an article view, with comments from shared sample data.
 */
using System.Collections.Generic;

namespace UXDivers.Norvivo.Mirimex
{
	public class ArticleViewModel
	{
		/// <summary>
		/// Defaults to the first sample post.
		/// </summary>
		public ArticleViewModel() : this(SampleData.Posts[0])
        {}

        public ArticleViewModel(Post post)
        {
            Post = post;
        }

		public Post Post { get; private set; }

		public List<Message> Comments => SampleData.Comments;
	}
}
