// Stand-in for Mono.Android's Android.App types: activities started as a launcher starts them, and
// notifications posted and kept with their content intents.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
    }

    public class ActionBar : Java.Lang.Object
    {
        public Drawable Icon { get; private set; }

        public void SetIcon(Drawable icon) => Icon = icon;
    }

    public class Activity : Context
    {
        public Intent Intent { get; private set; }
        public Android.Views.Window Window { get; } = new Android.Views.Window();
        public ActionBar ActionBar { get; } = new ActionBar();

        /// <summary>
        /// Starts the activity that the intent names, as Android does: it is created, then given the
        /// intent and OnCreate with a new Bundle.
        /// </summary>
        public static Activity Launch(Intent intent)
        {
            var activity = (Activity)Activator.CreateInstance(intent.Component);
            activity.Intent = intent;
            activity.OnCreate(new Bundle());
            return activity;
        }

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected virtual void OnDestroy()
        {
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 1073741824,
        UpdateCurrent = 134217728
    }

    [Flags]
    public enum NotificationDefaults
    {
        Sound = 1,
        Vibrate = 2
    }

    public class PendingIntent : Java.Lang.Object
    {
        internal PendingIntent(Intent intent, PendingIntentFlags flags)
        {
            Intent = intent;
            Flags = flags;
        }

        public Intent Intent { get; internal set; }
        public PendingIntentFlags Flags { get; }
    }

    public class TaskStackBuilder : Java.Lang.Object
    {
        readonly List<Intent> intents = new List<Intent>();

        public static TaskStackBuilder Create(Context context) => new TaskStackBuilder();

        public TaskStackBuilder AddParentStack(Java.Lang.Class sourceActivityClass) => this;

        public TaskStackBuilder AddNextIntent(Intent nextIntent)
        {
            intents.Add(nextIntent);
            return this;
        }

        /// <summary>
        /// The pending intents that are still live, by request code and activity. Nothing here sends
        /// one, so a OneShot one stays live.
        /// </summary>
        static readonly Dictionary<(int, Type), PendingIntent> live = new Dictionary<(int, Type), PendingIntent>();

        /// <summary>
        /// As on Android, the same request code and activity give back the live pending intent with
        /// its old extras, unless UpdateCurrent puts the new intent's extras in it.
        /// </summary>
        public PendingIntent GetPendingIntent(int requestCode, PendingIntentFlags flags)
        {
            var intent = intents[intents.Count - 1];
            if (!live.TryGetValue((requestCode, intent.Component), out var pending))
                live[(requestCode, intent.Component)] = pending = new PendingIntent(intent, flags);
            else if (flags.HasFlag(PendingIntentFlags.UpdateCurrent))
                pending.Intent = intent;
            return pending;
        }
    }

    public class Notification : Java.Lang.Object
    {
        public string ContentTitle { get; private set; }
        public string ContentText { get; private set; }
        public PendingIntent ContentIntent { get; private set; }

        public class Builder : Java.Lang.Object
        {
            readonly Notification notification = new Notification();

            public Builder(Context context)
            {
            }

            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Builder SetDefaults(NotificationDefaults defaults) => this;

            public Builder SetContentTitle(string title)
            {
                notification.ContentTitle = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                notification.ContentText = text;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                notification.ContentIntent = intent;
                return this;
            }

            public Notification Build() => notification;
        }
    }

    public class NotificationManager : Java.Lang.Object
    {
        /// <summary>
        /// The notifications shown, by id; a newer one with the same id replaces the older.
        /// </summary>
        public Dictionary<int, Notification> Shown { get; } = new Dictionary<int, Notification>();

        public void Notify(int id, Notification notification)
        {
            Shown[id] = notification;
            Console.WriteLine("notification: " + notification.ContentTitle + ": " + notification.ContentText);
        }
    }
}

namespace Gcm.Client
{
    /// <summary>
    /// Stand-in for the GCM client: registration is printed with its sender ids.
    /// </summary>
    public static class GcmClient
    {
        public static void CheckDevice(Context context)
        {
        }

        public static void CheckManifest(Context context)
        {
        }

        public static void Register(Context context, params string[] senderIds)
        {
            Console.WriteLine("push registration: sender id " + string.Join(",", senderIds));
        }
    }
}
