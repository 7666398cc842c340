/*
 * Test infrastructure: Screen captures console output and gives the app a data folder of this
 * process's own, Backend runs a local static HTTP server through python3, and Ui launches the app,
 * navigates its menus, searches its logical tree and polls for changes that happen later. Screen's
 * module initializer runs before any test code, so XDG_DATA_HOME and the console redirect are in
 * place before the app starts. At process exit it stops the backend and then deletes the folder.
 * The Ui helpers cast Application.Current.MainPage to NavigationPage, so they are only valid after
 * Launch.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;

using Android.Content;
using UXDivers.Norvivo.Mirimex;
using Xamarin.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// What the app prints while a test runs; the app's files go to a folder of this run's own.
    /// </summary>
    static class Screen
    {
        /// <summary>
        /// Holds everything written to Console since the last Clear.
        /// </summary>
        static readonly StringWriter output = new StringWriter();

        [ModuleInitializer]
        internal static void Init()
        {
            // The process id in the folder name keeps separate test runs from sharing app files.
            var data = Path.Combine(Path.GetTempPath(), "norvivo-tests-" + Environment.ProcessId);
            Directory.CreateDirectory(data);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", data);
            Console.SetOut(TextWriter.Synchronized(output));
            // The server is stopped before the folder is deleted, recursively.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                Backend.Stop();
                Directory.Delete(data, true);
            };
        }

        public static string Text
        {
            // Returns a copy of the text, so later writes do not change a string a test already
            // holds.
            get { lock (output) return output.ToString(); }
        }

        public static void Clear()
        {
            lock (output) output.GetStringBuilder().Clear();
        }
    }

    /// <summary>
    /// stubs/backend served on port 80, as the README starts it, or a folder given in its place.
    /// </summary>
    static class Backend
    {
        static Process server;

        /// <summary>
        /// With no folder given, the server serves stubs/backend under the directory that holds the
        /// solution file.
        /// </summary>
        public static void Start(string folder = null)
        {
            if (server != null)
                return;
            var root = AppContext.BaseDirectory;
            // Walks up from the test binary folder. TrimEnd makes GetDirectoryName return the
            // parent: "/r/bin/Debug/" becomes "/r/bin/Debug" and then "/r/bin".
            while (!File.Exists(Path.Combine(root, "UXDivers.Norvivo.slnx")))
                root = Path.GetDirectoryName(root.TrimEnd('/'));
            server = Process.Start(new ProcessStartInfo("python3", "-m http.server 80 --bind 127.0.0.1")
            {
                WorkingDirectory = folder ?? Path.Combine(root, "stubs", "backend"),
                RedirectStandardError = true,
                RedirectStandardOutput = true
            });
            // Stderr is read and discarded, so the server's request log keeps draining.
            server.ErrorDataReceived += (sender, e) => { };
            server.BeginErrorReadLine();
            // Start returns only once a TCP connection succeeds, and times out after WaitUntil's
            // 20 seconds.
            Ui.WaitUntil(Reachable);
        }

        public static void Stop()
        {
            if (server == null)
                return;
            // Waiting for exit frees the port before a later Start. Resetting the field lets Start
            // run again.
            server.Kill();
            server.WaitForExit();
            server = null;
        }

        /// <summary>
        /// Checks only that the port accepts a connection; no HTTP request is sent.
        /// </summary>
        static bool Reachable()
        {
            try
            {
                using (new TcpClient("127.0.0.1", 80))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }

    static class Ui
    {
        /// <summary>
        /// Polls every 50 ms and checks the condition before the deadline. After about 20 seconds
        /// it throws with the captured output attached.
        /// </summary>
        public static void WaitUntil(Func<bool> condition)
        {
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.UtcNow > deadline)
                    throw new TimeoutException("Condition not met. Output:\n" + Screen.Text);
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Starts the app as the launcher does and returns its activity.
        /// </summary>
        public static MainActivity Launch(Intent intent = null)
        {
            return (MainActivity)Android.App.Activity.Launch(intent ?? new Intent(null, typeof(MainActivity)));
        }

        public static NavigationPage Main => (NavigationPage)Application.Current.MainPage;

        /// <summary>
        /// The topmost modal wins, unwrapped to its current page when it is a NavigationPage. With
        /// no modal, this is the main stack's current page.
        /// </summary>
        public static Page Top => Main.Navigation.ModalStack.LastOrDefault() is Page modal
            ? (modal is NavigationPage nav ? nav.CurrentPage : modal)
            : Main.CurrentPage;

        /// <summary>
        /// Launches the app and shows the menu, as a sign-in does.
        /// </summary>
        public static CategoriesListWithIcons LaunchMenu()
        {
            // The cast throws if the menu page is not CategoriesListWithIcons.
            Launch();
            App.ShowMenu();
            return (CategoriesListWithIcons)Main.CurrentPage;
        }

        /// <summary>
        /// The first ListView in pre-order, the page included. Throws if there is none.
        /// </summary>
        public static ListView List(Page page) => page.LogicalChildren().OfType<ListView>().First();

        public static void Tap(ListView list, int index)
        {
            // The row is identified only by index; no cell is passed.
            list.NotifyRowTapped(index, null);
        }

        /// <summary>
        /// Opens a screen from the menu: its category, then its row.
        /// </summary>
        public static Page Open(string category, string screen)
        {
            // Relaunching means every Open starts from the menu, whatever the previous test left
            // open.
            var menu = LaunchMenu();
            var categories = SamplesDefinition.SamplesCategoryList;
            // Category and screen names must match exactly, because FindIndex returns -1
            // otherwise.
            var index = categories.FindIndex(c => c.Name == category);
            Tap(List(menu), index);
            WaitUntil(() => Main.CurrentPage is SamplesListFromCategory);
            var samples = categories[index].SamplesList;
            // Capturing Top first lets the wait notice either a pushed page or a modal.
            var before = Top;
            Tap(List(Main.CurrentPage), samples.FindIndex(s => s.Name == screen));
            WaitUntil(() => Top != before);
            return Top;
        }

        public static T Find<T>(Element root, Func<T, bool> match = null) where T : Element
        {
            // Searches pre-order with the root included, and returns null when nothing matches.
            return root.LogicalChildren().OfType<T>().FirstOrDefault(e => match == null || match(e));
        }

        /// <summary>
        /// The element and all below it, list rows' views included.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<Element> LogicalChildren(this Element root)
        {
            yield return root;
            var children = ((IElementController)root).LogicalChildren.AsEnumerable();
            // For a ViewCell, its View is walked in place of its logical children, so row contents
            // become reachable.
            if (root is ViewCell cell && cell.View != null)
                children = new Element[] { cell.View };
            // Children are copied to a list before recursing, so the live collection is not
            // enumerated while callers consume the sequence.
            foreach (var child in children.ToList())
                foreach (var element in child.LogicalChildren())
                    yield return element;
        }

        /// <summary>
        /// One realized cell per item, in item order.
        /// </summary>
        public static System.Collections.Generic.List<Cell> Rows(ListView list) => list.TemplatedItems.Cast<Cell>().ToList();

        public static System.Collections.Generic.List<string> Texts(Element root)
        {
            // FormattedText is used when set, otherwise Text, which may be null.
            return root.LogicalChildren().OfType<Label>().Select(l => l.FormattedText?.ToString() ?? l.Text).ToList();
        }
    }
}
