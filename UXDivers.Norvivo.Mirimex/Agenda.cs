/*
 * Defines an agenda entry record serialized as JSON for Azure Mobile Services tables; AgendaData
 * has no members.
 */
using Akavache;


using System;

using Microsoft.WindowsAzure.MobileServices;
using Microsoft.WindowsAzure.MobileServices.Sync;

using Plugin.Settings;

using Plugin.Connectivity.Abstractions;


using Newtonsoft.Json;

namespace UXDivers.Norvivo.Mirimex
{
	//Agenda
	public class AgendaData
	{
		public AgendaData()
		{
		}

	}

	//Agenda
	public class Agenda
	{
		public Agenda()
		{

		}

		/// <summary>
		/// Serialized as lowercase "id", the key the mobile service tables use to identify a row.
		/// </summary>
		[JsonProperty(PropertyName = "id")]
		public string id { get; set; }

		public string Description { get; set; }
		public string Startdate { get; set; }
		public string Starttime { get; set; }

		public DateTime StartDateTime { get; set; }

		public DateTime EndDateTime { get; set; }

		public bool isPresentation { get; set; }
		public bool isSurvey { get; set; }
		public bool isSession { get; set; }

		public string BackgroundColor { get; set; }
		public string iconColor { get; set; }
		public bool isTimeVisible { get; set; }
		public string textColor { get; set; }
		public string SessionRoom { get; set; }
		public string SpeakerName { get; set; }

		public int SortOrder { get; set; }

		public int grouporder { get; set; }

		public string Title { get; set; }


		/// <summary>
		/// The service sets this on each write and the client sends it back, so an update made
		/// against a stale version is rejected as a conflict.
		/// </summary>
		[Version]
		public string Version { get; set; }


	}//Agenda class

}
