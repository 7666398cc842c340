/*
 * Builds an article page in code from an ArticleViewModel, putting the post's fields in a fixed
 * stack of one image and labels, followed by one CommentItemTemplate per comment, all inside a
 * ScrollView.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// A post with its image, title, author, date, body and quote, followed by the comments.
	/// </summary>
	public class ArticleView : ContentPage
	{
		public ArticleView(ArticleViewModel viewModel)
		{
			BindingContext = viewModel;
			Title = viewModel.Post.Title;

			var post = viewModel.Post;
			var content = new StackLayout
			{
				Children =
				{
					new Image { Source = post.BackgroundImage, Aspect = Aspect.AspectFill, HeightRequest = 250 },
					new Label { Text = post.Title, FontSize = 24, FontAttributes = FontAttributes.Bold },
					new Label { Text = post.Author },
					new Label { Text = post.When, FontSize = 12 },
					new Label { Text = post.Body },
					new Label { Text = post.Quote, FontAttributes = FontAttributes.Italic },
					new Label { Text = post.QuoteAuthor, FontSize = 12 }
				}
			};

			// Comments are read once here, so entries added later do not reach the page.
			foreach (var comment in viewModel.Comments)
			{
				// Only the comment templates use a BindingContext; the labels above copy the
				// post's text once.
				content.Children.Add(new CommentItemTemplate { BindingContext = comment });
			}

			Content = new ScrollView { Content = content };
		}
	}
}
