/*
 * The activity starts Xamarin.Forms, Azure mobile services, dialogs, Insights and GCM push
 * registration, then loads the shared App in full screen. If it was launched with a "param" string
 * extra, it shows that text as an alert. While the activity lives, each "Beacon" message from App
 * becomes a sound notification. Tapping the notification relaunches this activity with the message
 * as "param", so the alert appears then.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Xamarin.Forms.Platform.Android;
using Microsoft.WindowsAzure.MobileServices;
using Acr.UserDialogs;
using Gcm.Client;

using Android.Util;
using Xamarin;

namespace UXDivers.Norvivo.Mirimex
{
	[Activity (
		Label = "X-Change",
		Icon = "@drawable/icon",
        Theme="@style/AppTheme",
		MainLauncher = false,
		ScreenOrientation = ScreenOrientation.Portrait)]
	public class MainActivity : FormsApplicationActivity
	{
        public MainActivity ()
        {
        }

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// Forms must be set up first, because the dialog factory below reads Forms.Context and
			// LoadApplication needs Forms.
			Xamarin.Forms.Forms.Init (this, bundle);

            //Initialize Azure MobileService
            CurrentPlatform.Init();

            // The factory runs each time a dialog is shown, so dialogs attach to whatever
            // Forms.Context holds at that moment.
            UserDialogs.Init(() => (Activity)Xamarin.Forms.Forms.Context);

            string param = Intent.GetStringExtra("param");
            if (param != null)
            {
                // The alert is not awaited, so OnCreate continues setting up while it is open.
                UserDialogs.Instance.AlertAsync(param, "X-change", null);
            }

            SetupThirdPartyLibraries();

            Window.AddFlags(WindowManagerFlags.Fullscreen);
            Window.ClearFlags(WindowManagerFlags.ForceNotFullscreen);

			// The handler captures this activity; OnDestroy unsubscribes it.
			Xamarin.Forms.MessagingCenter.Subscribe<App, string>(this, 
				"Beacon", (sender,arg) => 
			{
				// Each beacon builds a fresh intent back to this activity, with the beacon text as
				// the "param" extra read in OnCreate.
				NotificationManager notificationManager =
					(NotificationManager)GetSystemService(Android.Content.Context.NotificationService);
				Intent notIntent = new Intent(this, typeof(MainActivity));

				notIntent.RemoveExtra("param");
				notIntent.PutExtra("param", arg);

				TaskStackBuilder stackBuilder = TaskStackBuilder.Create(this);
				stackBuilder.AddParentStack(Java.Lang.Class.FromType(typeof(MainActivity)));
				stackBuilder.AddNextIntent(notIntent);

				// OneShot with request code 0 means the pending intent can be used only once;
				// UpdateCurrent puts this message in a pending intent that is still live.
				PendingIntent pendingNotIntent = 
					stackBuilder.GetPendingIntent(0,PendingIntentFlags.OneShot | PendingIntentFlags.UpdateCurrent);
				var notification = new Notification
					.Builder(this)
					.SetSmallIcon(17301646)
					.SetContentTitle("X-change")
					.SetContentText(arg)
					.SetContentIntent(pendingNotIntent)
                    .SetAutoCancel(true).SetDefaults(NotificationDefaults.Sound);

				// With the fixed id 1, a newer beacon replaces the shown notification rather than
				// adding a second one.
				notificationManager.Notify(1, notification.Build());
			});

			// The handler is subscribed before LoadApplication, so Beacon messages sent while App
			// starts are handled.
			RegisterWithGCM();

			LoadApplication (new App ());

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
            {
                ActionBar.SetIcon (new ColorDrawable (Resources.GetColor (Android.Resource.Color.Transparent))); 
            } 
		}
			
		protected override void OnDestroy ()
		{
			// Unsubscribing uses the same subscriber and message name as the Subscribe call, so
			// the activity is no longer referenced after destruction.
			Xamarin.Forms.MessagingCenter.Unsubscribe<App, string>(this, "Beacon");
			base.OnDestroy ();
		}

		private void SetupThirdPartyLibraries()
		{
			//Initialize Xamarin Insights
			Insights.Initialize(Keys.InsightsKey, this);
		}

		private void RegisterWithGCM()
		{
            // Check to ensure everything's setup right
            GcmClient.CheckDevice(this);
            GcmClient.CheckManifest(this);

            // Register for push notifications
            Log.Info("MainActivity", "Registering...");
			// Device and manifest checks come before registering with the sender id.
			GcmClient.Register (this, PushNotifications_Constants.SenderID);
		}
	}
}
