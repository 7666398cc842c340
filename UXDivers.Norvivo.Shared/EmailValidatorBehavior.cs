using System.Text.RegularExpressions;
using Xamarin.Forms;

namespace UXDivers.Norvivo.Shared
{
	/// <summary>
	/// IsValid is true while the entry is empty or holds an e-mail address, and is checked again on
	/// each text change.
	/// </summary>
	public class EmailValidatorBehavior : Behavior<Entry>
	{
		static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");

		public static readonly BindableProperty IsValidProperty =
			BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(EmailValidatorBehavior), true);

		public bool IsValid
		{
			get { return (bool)GetValue(IsValidProperty); }
			private set { SetValue(IsValidProperty, value); }
		}

		protected override void OnAttachedTo(Entry bindable)
		{
			base.OnAttachedTo(bindable);
			bindable.TextChanged += OnTextChanged;
		}

		protected override void OnDetachingFrom(Entry bindable)
		{
			bindable.TextChanged -= OnTextChanged;
			base.OnDetachingFrom(bindable);
		}

		void OnTextChanged(object sender, TextChangedEventArgs e)
		{
			IsValid = string.IsNullOrEmpty(e.NewTextValue) || EmailPattern.IsMatch(e.NewTextValue);
		}
	}
}
