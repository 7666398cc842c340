// Stand-ins for the device and analytics services Acr.UserDialogs and Xamarin.Insights: they print
// what they are given.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Acr.UserDialogs
{
    public interface IUserDialogs
    {
        Task AlertAsync(string message, string title = null, string okText = null);
        void ShowLoading(string title = null);
        void HideLoading();
    }

    public class UserDialogs : IUserDialogs
    {
        public static IUserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// The real library keeps the function to find the top activity; dialogs here are printed.
        /// </summary>
        public static void Init(Func<object> topActivity)
        {
        }

        public Task AlertAsync(string message, string title = null, string okText = null)
        {
            Console.WriteLine("alert: " + title + ": " + message);
            return Task.CompletedTask;
        }

        public void ShowLoading(string title = null) => Console.WriteLine("loading shown");

        public void HideLoading() => Console.WriteLine("loading hidden");
    }
}

namespace Xamarin
{
    public static class Insights
    {
        public static void Initialize(string apiKey, object context) => Console.WriteLine("insights: initialized with " + apiKey);

        public static void Identify(string uid, IDictionary<string, string> table)
        {
            Console.WriteLine("insights: identify " + uid + " " + string.Join(", ", (table ?? new Dictionary<string, string>()).Select(p => p.Key + "=" + p.Value)));
        }

        public static void Report(Exception exception) => Console.WriteLine("insights: report " + exception?.Message);
    }
}
