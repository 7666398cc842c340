/*
 * Maps a user's agenda entry for Azure Mobile Apps. [Version] marks the row version that the
 * service checks for concurrent updates.
 */
using System;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;

namespace UXDivers.Norvivo.Mirimex
{
	//A delegate's own agenda entry
	public class myAgenda
	{
		[JsonProperty(PropertyName = "id")]
		public string id { get; set; }

		public string UserID { get; set; }
		public string Text { get; set; }
		public DateTime Modified { get; set; }

		[Version]
		public string Version { get; set; }
	}
}
