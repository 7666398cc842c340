/*
 * Defines the exhibitor record stored in the mobile service table and turns fetched exhibitors
 * into Post items for display. LoadExhibitor clears the shared myPosts list, fetches through
 * ExhibitorManager's default instance with an optional sync first, and adds one Post per exhibitor
 * in the order returned.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;
using System.Threading.Tasks;


namespace UXDivers.Norvivo.Mirimex
{
    public class Exhibitor
    {
        public Exhibitor() { }

        [JsonProperty(PropertyName = "id")]
        public string id { get; set; }

        public string Status { get; set; }
        public string ExhibitorName { get; set; }
        public string StandNumber { get; set; }
        public string CompanyProfile { get; set; }
        public bool IsVisited { get; set; }
        public string Extrachar1 { get; set; }
        public string Extrachar2 { get; set; }
        public string Extrachar3 { get; set; }
        public string Extrachar4 { get; set; }
        public string Extrachar5 { get; set; }
        public bool Extrabit1 { get; set; }
        public bool Extrabit2 { get; set; }
        public bool Extrabit3 { get; set; }
        public bool Extrabit4 { get; set; }
        public bool Extrabit5 { get; set; }

        public System.DateTime Created { get; set; }
        public string CreatedBy { get; set; }

        public System.DateTime Modified { get; set; }
        public string ModifiedBy { get; set; }

        /// <summary>
        /// The mobile service client reads this attribute to find the row's version token, which it
        /// uses for optimistic concurrency.
        /// </summary>
        [Version] public string Version { get; set; }
    }
        

    public static class ExhibitorData
    {
        /// <summary>
        /// LoadExhibitor empties and refills this same list object instead of replacing it, so any
        /// reference to it sees the new items.
        /// </summary>
        public static List<Post> myPosts = new List<Post>();

        public static async Task<bool> LoadExhibitor(bool syncItems)
        {
            myPosts.Clear();

            var manager = ExhibitorManager.DefaultManager;

            // A failed sync or query gives null, shown as an empty list.
            var items = await manager.GetExhibitorsAsync(syncItems) ?? new ObservableCollection<Exhibitor>();

            foreach (var item in items)
            {
                // The exhibitor name fills both Title and Author, and the background image is
                // Keys.ExhibitorLogoimage followed by the id; the other text fields are set to
                // empty strings.
                myPosts.Add(new Post() { Title = item.ExhibitorName, Body = item.CompanyProfile, Section = "",
                    Author = item.ExhibitorName, Avatar = "", BackgroundImage = Keys.ExhibitorLogoimage + item.id, Quote = "", QuoteAuthor = "", When = "", Likes = "", Followers = "" });

            }

            // Always true; a failed sync or query leaves the list empty.
            return true;
        }
    }
}
