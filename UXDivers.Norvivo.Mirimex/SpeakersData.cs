/*
 * Defines the speaker record stored in the mobile service table and builds the list that the
 * speaker page binds to. LoadData clears both shared static lists and fetches through
 * SpeakerManager's default instance with an optional sync first. For each speaker it adds a User
 * and then a Message that refers to that User.
 */
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace UXDivers.Norvivo.Mirimex
{
    public class Speaker
    {
        public Speaker() { }

        [JsonProperty(PropertyName = "id")]
        public string id { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Designation { get; set; }
        public string Bio { get; set; }
        public string Text { get; set; }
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

        [Version] public string Version { get; set; }
    }

    public static class SpeakersData
    {
        /// <summary>
        /// This collection is bound directly as a ListView source, so LoadData's Clear and Add
        /// calls update the view as they run.
        /// </summary>
        public static ObservableCollection<Message> SpeakersList = new ObservableCollection<Message>();
        public static List<string> UsersImagesList = new List<string>();
        public static List<User> speakers = new List<User>();
        public static async Task<bool> LoadData(bool syncItems)
        {
            SpeakersList.Clear();
            speakers.Clear();

            var manager = SpeakerManager.DefaultManager;

            // A failed sync or query gives null, shown as an empty list.
            var items = await manager.GetSpeakersAsync(syncItems) ?? new ObservableCollection<Speaker>();

            // counter is the index of the User just added, so speakers[counter] belongs to the
            // current item. The two lists stay in step only because both are cleared together at
            // the start.
            int counter = 0;
            foreach (var item in items)
            {
                // A speaker with FirstName "Ada" and LastName "Lee" gets the name "Ada Lee", and
                // the image is Keys.SpeakerProfileimage followed by the id.
                speakers.Add(new User((item.FirstName+ " " + item.LastName), Keys.SpeakerProfileimage + item.id));
                SpeakersList.Add(new Message(item.id, speakers[counter], 1, false, "", "", item.Bio, false, false));
                counter++;

            }

            return true;
        }

    }

}
