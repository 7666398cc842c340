/*
 * Describes the app's menu. Each SampleCategory has a name, an icon string, a colour and its
 * samples, and each Sample names a page type and whether that page opens modally.
 * SamplesDefinition holds the fixed list of four categories, and SamplesViewModel exposes that
 * same list for binding.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	/// <summary>
	/// One screen of the menu: its name, the page it creates, and whether that page opens modally.
	/// </summary>
	public class Sample
	{
		/// <summary>
		/// isModal defaults to false, so only samples that pass true open modally; three do below.
		/// </summary>
		public Sample(string name, Type pageType, bool isModal = false)
		{
			Name = name;
			// The type is not checked here. SamplesListFromCategory creates it with
			// Activator.CreateInstance and casts it to Page, so it needs a public parameterless
			// constructor.
			PageType = pageType;
			IsModal = isModal;
		}

		public string Name { get; }
		public Type PageType { get; }
		public bool IsModal { get; }
	}

	public class SampleCategory
	{
		public string Name { get; set; }
		public string Icon { get; set; }
		public Color BackgroundColor { get; set; }
		public List<Sample> SamplesList { get; set; }
	}

	public static class SamplesDefinition
	{
		/// <summary>
		/// A static list shared by every reader. Categories and their samples keep the order
		/// written here.
		/// </summary>
		public static List<SampleCategory> SamplesCategoryList = new List<SampleCategory>
		{
			new SampleCategory
			{
				Name = "Conference", Icon = "\uf073", BackgroundColor = Color.FromHex("#009530"),
				SamplesList = new List<Sample>
				{
					new Sample("Agenda", typeof(AgendaPage)),
					new Sample("My Agenda", typeof(MyAgendaPage)),
					new Sample("Guest Speakers", typeof(SpeakerList)),
					new Sample("Exhibitors", typeof(ExhibitorList)),
					new Sample("Notifications", typeof(MessagesList)),
					new Sample("Contact Us", typeof(ContactUs)),
					new Sample("About", typeof(About))
				}
			},
			new SampleCategory
			{
				Name = "Articles", Icon = "\uf1ea", BackgroundColor = Color.FromHex("#384F63"),
				SamplesList = new List<Sample>
				{
					new Sample("Articles Feed", typeof(ArticlesFeed)),
					new Sample("Chat Messages", typeof(ChatMessagesList)),
					new Sample("Product Detail", typeof(ProductItemView))
				}
			},
			new SampleCategory
			{
				Name = "Navigation", Icon = "\uf0c9", BackgroundColor = Color.FromHex("#2B3D4D"),
				SamplesList = new List<Sample>
				{
					new Sample("Walkthrough", typeof(Walkthrough), true),
					new Sample("Walkthrough Variant", typeof(WalkthroughVariant), true),
					new Sample("Custom Nav Bar", typeof(CustomNavBarPage)),
					new Sample("Categories Flat", typeof(CategoriesListFlat)),
					new Sample("Categories With Images", typeof(CategoriesListWithImages)),
					new Sample("Password Recovery", typeof(PasswordRecovery), true)
				}
			},
			new SampleCategory
			{
				Name = "Theme", Icon = "\uf1fc", BackgroundColor = Color.FromHex("#1F2C38"),
				SamplesList = new List<Sample>
				{
					new Sample("Common Views", typeof(CommonViews)),
					new Sample("Custom Renderers", typeof(CustomRenderers))
				}
			}
		};
	}

	public class SamplesViewModel
	{
		public SamplesViewModel(INavigation navigation)
		{
		}

		/// <summary>
		/// Returns the shared static list, not a copy, so a change through it shows wherever the
		/// list is used.
		/// </summary>
		public List<SampleCategory> SamplesCategories => SamplesDefinition.SamplesCategoryList;
	}
}
