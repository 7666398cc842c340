/*
 * Holds a delegate's account and profile fields for JSON. Only id is mapped to a lowercase "id"
 * key; the others keep their property names.
 */
using Newtonsoft.Json;

namespace UXDivers.Norvivo.Mirimex
{
	//Delegate: an attendee who can sign in
	public class Delegate
	{
		[JsonProperty(PropertyName = "id")]
		public string id { get; set; }

		public string Username { get; set; }
		public string Password { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Email { get; set; }
		public string Company { get; set; }
		public bool isDietary { get; set; }
		public string AttendeeLinkEm3 { get; set; }
	}
}
