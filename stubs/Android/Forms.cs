// Stand-in for Xamarin.Forms' Android platform: Forms.Init, the application activity that shows the
// pages as they become current, and the renderer and cell bases that the app's renderers extend.
// Nothing is drawn: a shown page is printed, and its renderers are created and kept for a caller.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using AContext = Android.Content.Context;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportCellAttribute : HandlerAttribute
    {
        public ExportCellAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        static bool alertsAnswered;

        public static AContext Context { get; private set; }

        public static void Init(Activity activity, Bundle bundle)
        {
            Context = activity;
            // Xamarin.Forms picks Tablet when the screen's smallest width is at least 600dp and
            // Phone otherwise; here the idiom is always Phone.
            Device.PlatformServices = new AndroidPlatformServices();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute), typeof(ExportCellAttribute) });
            if (alertsAnswered)
                return;
            alertsAnswered = true;
            // Every alert is printed and answered with false at once, as if the cancel button were
            // pressed. Xamarin.Forms shows a dialog and sets the result from the user's choice.
            MessagingCenter.Subscribe<Page, AlertArguments>(typeof(Forms), "Xamarin.SendAlert", (page, alert) =>
            {
                Console.WriteLine("alert: " + alert.Title + ": " + alert.Message);
                alert.SetResult(false);
            });
        }
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class AndroidPlatformServices : IPlatformServices
    {
        static readonly HttpClient http = new HttpClient();

        /// <summary>
        /// Xamarin.Forms checks whether the caller is on the main looper thread; here this is
        /// always false.
        /// </summary>
        public bool IsInvokeRequired => false;
        public string RuntimePlatform => Device.Android;
        /// <summary>
        /// Xamarin.Forms reads the night mode from the configuration; here the theme is fixed at
        /// Light.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        /// <summary>
        /// The app has one thread that it treats as the main one, so the work runs at once.
        /// </summary>
        public void BeginInvokeOnMainThread(Action action) => action();

        public Ticker CreateTicker() => new TimerTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri);

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage();

        /// <summary>
        /// Xamarin.Forms starts an activity to view the URI; here it is only printed.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("open " + uri);

        /// <summary>
        /// The callback runs on thread-pool threads. Xamarin.Forms posts it to the main looper
        /// instead.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ =>
            {
                if (!callback())
                    timer.Dispose();
            }, null, interval, interval);
        }

        public void QuitApplication()
        {
        }

        /// <summary>
        /// Xamarin.Forms measures the native view; here every size is zero.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));
    }

    /// <summary>
    /// The app's isolated storage, a folder under the user's local application data.
    /// </summary>
    class FolderStorage : IIsolatedStorageFile
    {
        static readonly string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "IsolatedStorage");

        static string Full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTime(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    class TimerTicker : Ticker
    {
        Timer timer;

        protected override void EnableTimer() => timer = new Timer(_ => SendSignals(-1), null, 0, 16);

        protected override void DisableTimer() => timer?.Dispose();
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class FormsApplicationActivity : Activity
    {
        public void LoadApplication(Application app)
        {
            Application.Current = app;
            app.NavigationProxy.Inner = new ModalNavigation();
            app.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(Application.MainPage))
                    Platform.Show(app.MainPage);
            };
            app.ModalPushed += (sender, e) => Platform.Show(e.Modal);
            if (app.MainPage != null)
                Platform.Show(app.MainPage);
            app.SendStart();
        }
    }

    /// <summary>
    /// The modal stack of the application: a pushed page is shown, and may pop itself.
    /// </summary>
    class ModalNavigation : INavigation
    {
        readonly List<Page> modals = new List<Page>();

        public IReadOnlyList<Page> ModalStack => modals;
        public IReadOnlyList<Page> NavigationStack => new Page[0];

        public Task PushModalAsync(Page page) => PushModalAsync(page, true);

        public Task PushModalAsync(Page page, bool animated)
        {
            page.NavigationProxy.Inner = Application.Current.NavigationProxy;
            modals.Add(page);
            return Task.CompletedTask;
        }

        public Task<Page> PopModalAsync() => PopModalAsync(true);

        public Task<Page> PopModalAsync(bool animated)
        {
            var page = modals[modals.Count - 1];
            modals.RemoveAt(modals.Count - 1);
            return Task.FromResult(page);
        }

        static Exception Unsupported() => new InvalidOperationException("PushAsync is not supported globally on Android, please use a NavigationPage.");

        public void InsertPageBefore(Page page, Page before) => throw Unsupported();
        public Task<Page> PopAsync() => throw Unsupported();
        public Task<Page> PopAsync(bool animated) => throw Unsupported();
        public Task PopToRootAsync() => throw Unsupported();
        public Task PopToRootAsync(bool animated) => throw Unsupported();
        public Task PushAsync(Page page) => throw Unsupported();
        public Task PushAsync(Page page, bool animated) => throw Unsupported();
        public void RemovePage(Page page) => throw Unsupported();
    }

    public static class Platform
    {
        static readonly ConditionalWeakTable<BindableObject, object> renderers = new ConditionalWeakTable<BindableObject, object>();
        static readonly ConditionalWeakTable<BindableObject, object> watched = new ConditionalWeakTable<BindableObject, object>();

        /// <summary>
        /// The renderer made for an element when its page was shown, or null.
        /// </summary>
        public static IVisualElementRenderer GetRenderer(VisualElement element) => Kept(element) as IVisualElementRenderer;

        /// <summary>
        /// The native view made for a list row's cell by its registered cell renderer, or null.
        /// </summary>
        public static global::Android.Views.View GetCellView(Cell cell) => Kept(cell) as global::Android.Views.View;

        static object Kept(BindableObject item) => renderers.TryGetValue(item, out var kept) ? kept : null;

        internal static void Show(Page page)
        {
            if (page is NavigationPage navigation)
            {
                navigation.IsPlatformEnabled = true;
                if (!watched.TryGetValue(navigation, out _))
                {
                    watched.Add(navigation, navigation);
                    navigation.Pushed += (sender, e) => Show(e.Page);
                }
                Show(navigation.CurrentPage);
                return;
            }
            Console.WriteLine("page: " + page.Title);
            Walk(page);
        }

        static void Walk(Element element)
        {
            if (element is VisualElement hidden && !hidden.IsVisible)
                return;
            if (element is VisualElement visual && !renderers.TryGetValue(visual, out _))
            {
                visual.IsPlatformEnabled = true;
                var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(visual);
                if (renderer != null)
                {
                    renderers.Add(visual, renderer);
                    renderer.SetElement(visual);
                }
            }
            switch (element)
            {
                case Label label:
                    Print("label", label.FormattedText?.ToString() ?? label.Text);
                    break;
                case Entry entry:
                    Print("entry", entry.Text ?? entry.Placeholder);
                    break;
                case Button button:
                    Print("button", button.Text);
                    break;
                case ListView list:
                    if (!watched.TryGetValue(list, out _))
                    {
                        watched.Add(list, list);
                        list.PropertyChanged += (sender, e) =>
                        {
                            if (e.PropertyName == nameof(ListView.ItemsSource))
                                ShowRows(list);
                        };
                    }
                    ShowRows(list);
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child);
        }

        static void ShowRows(ListView list)
        {
            foreach (Cell cell in list.TemplatedItems.ToList())
            {
                if (!renderers.TryGetValue(cell, out _))
                {
                    var renderer = Registrar.Registered.GetHandlerForObject<CellRenderer>(cell);
                    if (renderer != null)
                        renderers.Add(cell, renderer.GetCell(cell, null, null, Forms.Context));
                }
                if (cell is TextCell text)
                    Print("row", text.Text);
                else if (cell is ViewCell view && view.View != null)
                {
                    Console.WriteLine("  row:");
                    Walk(view.View);
                }
            }
        }

        static void Print(string kind, string text)
        {
            if (!string.IsNullOrEmpty(text))
                Console.WriteLine("  " + kind + ": " + text);
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color color)
        {
            return new global::Android.Graphics.Color((int)(color.R * 255), (int)(color.G * 255), (int)(color.B * 255), (int)(color.A * 255));
        }
    }
}
