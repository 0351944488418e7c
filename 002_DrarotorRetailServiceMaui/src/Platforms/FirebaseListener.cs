/*
 * Bridges Firebase Cloud Messaging to the app. FirebaseListener turns completion of the Android
 * token task into an awaitable Task<string>. FirebaseMessagingService shows a system notification
 * for each incoming message that carries a notification payload. That notification opens
 * MainActivity on channel MainActivity.CHANNEL_ID, with the title, the body and the message data
 * packed into the intent as extras.
 */
using Android.Gms.Tasks;

namespace Drarotor.RetailService.Maui.Platforms
{
    public class FirebaseListener : Java.Lang.Object, IOnCompleteListener
    {
        /// <summary>
        /// RunContinuationsAsynchronously stops code that awaits GetToken from running inline
        /// inside the Java callback. A TaskCompletionSource can complete only once, so each token
        /// request needs a new listener.
        /// </summary>
        private readonly TaskCompletionSource<string> _tcs = new(TaskCreationOptions.RunContinuationsAsynchronously);

        public Task<string> GetToken()
        {
            return _tcs.Task;
        }

        public void Disposed()
        {
        }

        public void DisposeUnlessReferenced()
        {
        }

        public void Finalized()
        {
        }

        public void OnComplete(Android.Gms.Tasks.Task task)
        {
            if (task.IsSuccessful)
            {
                string result = task.Result.ToString();
                _tcs.SetResult(result);
            }
            else
            {
                // A failure completes the task with null rather than with an exception, so the
                // awaiting code sees no error.
                _tcs.SetResult(null);
            }
        }
    }


    /// <summary>
    /// The intent filters register this service for Firebase events, and Exported = false keeps
    /// other apps from starting it.
    /// </summary>
    [Android.App.Service(Exported = false), Android.App.IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
    [Android.App.IntentFilter(new[] { "com.google.firebase.INSTANCE_ID_EVENT" })]

    public class FirebaseMessagingService : Firebase.Messaging.FirebaseMessagingService
    {
        readonly Android.Content.Context _context;

        public FirebaseMessagingService()
        {
            _context = Android.App.Application.Context;
        }
        public override void OnMessageReceived(Firebase.Messaging.RemoteMessage message)
        {
            // Data-only messages have no notification part and are dropped here.
            if (message.GetNotification() != null)
            {
                var notification = message.GetNotification();
                _sendNotification(notification.Title, notification.Body, message.Data);
            }

        }

        void _sendNotification(string title, string messageBody, IDictionary<string, string> data)
        {
            var category = "promo";

            var intent = new Android.Content.Intent(_context, typeof(MainActivity));

            intent.AddFlags(Android.Content.ActivityFlags.ClearTop);
            // The title becomes the extra's key and the body its value. A data entry added below
            // with the same key overwrites it.
            intent.PutExtra(title, messageBody);

            intent.AddCategory(category);

            if (data != null && data.Count > 0)
            {
                foreach (var d in data)
                {
                    intent.PutExtra(d.Key, d.Value);
                }
            }

       var pendingIntentFlags = // добавляем явное указание флагов
       Android.App.PendingIntentFlags.OneShot
       | Android.App.PendingIntentFlags.UpdateCurrent
       | Android.App.PendingIntentFlags.Immutable;

        // Request code 0 with UpdateCurrent makes every notification share one pending intent,
        // whose extras are replaced by those of the latest message. OneShot lets that intent fire
        // once.
        var pendingIntent = Android.App.PendingIntent.GetActivity(
        _context, 0, intent,
        pendingIntentFlags);
           

            var notificationBuilder = new AndroidX.Core.App.NotificationCompat.Builder(_context, MainActivity.CHANNEL_ID);
            notificationBuilder.SetSmallIcon(Resource.Drawable.notifications);

            notificationBuilder.SetContentTitle(title)
                .SetAutoCancel(true)
                .SetContentText(messageBody)
                .SetChannelId(MainActivity.CHANNEL_ID)
                .SetDefaults((int)Android.App.NotificationDefaults.Sound | (int)Android.App.NotificationDefaults.Vibrate)
                .SetPriority(AndroidX.Core.App.NotificationCompat.PriorityMax)
                .SetVisibility(1)
                .SetCategory(category)
                .SetContentIntent(pendingIntent);

            var notificationManager = AndroidX.Core.App.NotificationManagerCompat.From(_context);
            // The notification id is always 0, so a new message replaces the notification already
            // shown instead of adding a second one.
            notificationManager.Notify(0, notificationBuilder.Build());
        }
        public override void OnNewToken(string token)
        {
            base.OnNewToken(token);

            SendRegistrationToServer(token);
        }

        void SendRegistrationToServer(string token)
        {
        }
    }
}
