/*
 * A page with the title Sign Up.
 */
using Xamarin.Forms;

namespace UXDivers.Norvivo.Mirimex
{
	public class SignUp : ContentPage
	{
		public SignUp()
		{
			Title = "Sign Up";
		}
	}
}
