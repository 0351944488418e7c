/*
 * Single Android activity that hosts the MAUI app, creates the notification channel, and turns
 * notification-tap intents into NotificationInfo events for the app. A tapped notification arrives
 * in one of two ways. It can be the launch intent, which is handled once INotifierService reports
 * that the main page has loaded. It can also come through OnNewIntent while the activity is on
 * top. CreateNotificationFromIntent reads a Type extra, looks up the matching id extra, raises
 * RiseNewNotificationClicked on IPlatformNativeDeviceService, and then removes the handled extras
 * so the same tap is not handled twice. All known extras are also cleared when the activity is
 * restored from the recents list and when it is destroyed.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Maui.Services;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Maui;

/// <summary>
/// Because the activity handles the listed configuration changes itself, neither it nor the web
/// view inside it is recreated on rotation or size changes. SingleTop sends a new intent to
/// OnNewIntent when this activity is already on top, and the intent filter lets storeapp: links
/// from a browser open it.
/// </summary>
[Activity(Label = "STORE ASSISTANT", Theme = "@style/MainTheme", MainLauncher = true,
    ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation | ConfigChanges.UiMode |
                           ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize,
    ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop,
    ResizeableActivity = false)]
[IntentFilter(["android.intent.action.VIEW"], DataScheme = "storeapp",
    Categories = ["android.intent.category.DEFAULT", "android.intent.category.BROWSABLE"])]
public class MainActivity : MauiAppCompatActivity
{
    /// <summary>
    /// Id of the single channel this activity creates; the same string is also used as the
    /// channel's name shown to users.
    /// </summary>
    internal static readonly string CHANNEL_ID = "drarotor_main_chanel";

    protected override void OnCreate(Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);

        CreateNotificationChannel();

        // An activity relaunched from the recents list gets back its old intent with the old
        // extras, so they are removed here to keep an already handled notification from opening
        // again.
        if ((Intent.Flags & ActivityFlags.LaunchedFromHistory) != 0)
        {
            ClearIntentExtra();
        }

        // The launch intent is not processed in OnCreate; it waits for MainPageLoaded, and
        // _onMainPageLoaded then reads the activity's current Intent.
        INotifierService? notifierService = IPlatformApplication.Current.Services.GetService<INotifierService>();
        notifierService.MainPageLoaded += _onMainPageLoaded;
    }

    private void _onMainPageLoaded(object sender, EventArgs e)
    {
        CreateNotificationFromIntent(Intent);
    }

    /// <summary>
    /// With SingleTop, a tap while the activity is already in front arrives here instead of
    /// starting a new activity, and it is handled at once without waiting for MainPageLoaded.
    /// </summary>
    protected override void OnNewIntent(Intent intent)
    {
        CreateNotificationFromIntent(intent);
    }

    private void CreateNotificationChannel()
    {
        // Notification channels exist only from Android 8.0 (API 26), so older versions skip this
        // block. Creating a channel whose id already exists does not add a second one, and the
        // system keeps the importance, sound and vibration set the first time, so later edits to
        // those settings do not reach devices where the channel already exists.
        if (OperatingSystem.IsAndroidVersionAtLeast(26))
        {
            AudioAttributes? audioAttributes = new AudioAttributes.Builder()
                .SetContentType(AudioContentType.Sonification).SetUsage(AudioUsageKind.Notification).Build();

            string name = CHANNEL_ID;
            string description = string.Empty;
            // Max importance allows heads-up display, and Public visibility shows the full content
            // on the lock screen.
            NotificationImportance importance = NotificationImportance.Max;
            NotificationChannel channel =
                new NotificationChannel(CHANNEL_ID, name, importance)
                {
                    Description = description, LockscreenVisibility = NotificationVisibility.Public
                };
            channel.EnableLights(true);
            channel.EnableVibration(true);
            channel.SetSound(RingtoneManager.GetDefaultUri(RingtoneType.Notification), audioAttributes);
            channel.SetShowBadge(true);

            NotificationManager? notificationManager =
                (NotificationManager?)GetSystemService(NotificationService);
            notificationManager?.CreateNotificationChannel(channel);

            if ((Intent.Flags & ActivityFlags.LaunchedFromHistory) != 0)
            {
                ClearIntentExtra();
            }
        }
    }

    #region NotificationClicked

    /// <summary>
    /// The Type extra names which id extra to read. A value that isn't a NotificationFieldType name
    /// is ignored.
    /// </summary>
    private void CreateNotificationFromIntent(Intent? intent)
    {
        if (intent?.Extras == null)
        {
            return;
        }

        // Example: extras Type="SaleTransitionId" and SaleTransitionId="42" parse to
        // NotificationFieldType.SaleTransitionId, and SendNotification then reads "42" and raises
        // a NotificationInfo with Id 42 and that type.
        string typeString = intent.GetStringExtra(NotificationType.Type.ToString()) ?? string.Empty;
        if (string.IsNullOrEmpty(typeString))
            return;

        if (!Enum.TryParse(typeString, out NotificationFieldType type))
            return;

        // Each named type returns after its own branch even when its id is missing or invalid, so
        // it never reaches the numeric mapping at the end.
        if (type == NotificationFieldType.AssociatedClientId)
        {
            if (SendNotification(intent, NotificationType.AssociatedClientId, type))
            {
                ClearIntentExtra(NotificationType.AssociatedClientId, NotificationFieldType.AssociatedClientId);
            }

            return;
        }

        if (type == NotificationFieldType.CustomerVisitPurchaseId)
        {
            if (SendNotification(intent, NotificationType.CustomerVisitPurchaseId, type))
            {
                ClearIntentExtra(NotificationType.CustomerVisitPurchaseId,
                    NotificationFieldType.CustomerVisitPurchaseId);
            }
            return;
        }

        if (type == NotificationFieldType.CustomerVisitBuyBackId)
        {
            if (SendNotification(intent, NotificationType.CustomerVisitBuyBackId, type))
            {
                ClearIntentExtra(NotificationType.CustomerVisitBuyBackId,
                    NotificationFieldType.CustomerVisitBuyBackId);
            }
            return;
        }

        if (type == NotificationFieldType.SaleTransitionId)
        {
            if (SendNotification(intent, NotificationType.SaleTransitionId, type))
            {
                ClearIntentExtra(NotificationType.SaleTransitionId, NotificationFieldType.SaleTransitionId);
            }
            return;
        }

        if (type == NotificationFieldType.PartnerTradeInId)
        {
            if (SendNotification(intent, NotificationType.PartnerTradeInId, type))
            {
                ClearIntentExtra(NotificationType.PartnerTradeInId, NotificationFieldType.PartnerTradeInId);
            }
            return;
        }

        if (type == NotificationFieldType.PartnerLabelId)
        {
            if (SendNotification(intent, NotificationType.PartnerLabelId, type))
            {
                ClearIntentExtra(NotificationType.PartnerLabelId, NotificationFieldType.PartnerLabelId);
            }
            return;
        }

        if (type == NotificationFieldType.PartnerBuyBackId)
        {
            if (SendNotification(intent, NotificationType.PartnerBuyBackId, type))
            {
                ClearIntentExtra(NotificationType.PartnerBuyBackId,
                    NotificationFieldType.PartnerBuyBackId);
            }
            return;
        }

        if (type == NotificationFieldType.CorporateOrderOutId)
        {
            if (SendNotification(intent, NotificationType.CorporateOrderOutId, type))
            {
                ClearIntentExtra(NotificationType.CorporateOrderOutId,
                    NotificationFieldType.CorporateOrderOutId);
            }

            return;
        }

        if (type == NotificationFieldType.CorporateOrderEnterId)
        {
            if (SendNotification(intent, NotificationType.CorporateOrderEnterId, type))
            {
                ClearIntentExtra(NotificationType.CorporateOrderEnterId,
                    NotificationFieldType.CorporateOrderEnterId);
            }

            return;
        }

        // The other types (Task to PromoMaterialRate) read their id under the NotificationType
        // member of the same number, e.g. NewsId for News.
        if (SendNotification(intent, (NotificationType)type, type))
        {
            ClearIntentExtra((NotificationType)type, type);
        }
    }

    private bool SendNotification(Intent intent, NotificationType field,
        NotificationFieldType fieldType)
    {
        // The id is read under the key named by field. An empty or non-integer value raises
        // nothing and returns false, which leaves the extras in place.
        string textExtra = intent.GetStringExtra(field.ToString()) ?? string.Empty;
        if (!string.IsNullOrEmpty(textExtra) && int.TryParse(textExtra, out int id))
        {
            NotificationInfo notification = new NotificationInfo { Id = id, Type = fieldType };

            IPlatformNativeDeviceService? deviceService =
                IPlatformApplication.Current.Services.GetService<IPlatformNativeDeviceService>();
            // If no device service is registered, nothing is raised, yet true is still returned
            // and the caller clears the extras.
            deviceService?.RiseNewNotificationClicked(notification);

            return true;
        }

        return false;
    }

    /// <summary>
    /// Removes, for every kind, the extras named after its NotificationType and
    /// NotificationFieldType members: the nine named kinds plus each value from Task to
    /// PromoMaterialRate inclusive.
    /// </summary>
    private void ClearIntentExtra()
    {
        ClearIntentExtra(NotificationType.AssociatedClientId, NotificationFieldType.AssociatedClientId);
        ClearIntentExtra(NotificationType.CustomerVisitPurchaseId, NotificationFieldType.CustomerVisitPurchaseId);
        ClearIntentExtra(NotificationType.CustomerVisitBuyBackId, NotificationFieldType.CustomerVisitBuyBackId);
        ClearIntentExtra(NotificationType.SaleTransitionId, NotificationFieldType.SaleTransitionId);
        ClearIntentExtra(NotificationType.PartnerTradeInId, NotificationFieldType.PartnerTradeInId);
        ClearIntentExtra(NotificationType.PartnerLabelId, NotificationFieldType.PartnerLabelId);
        ClearIntentExtra(NotificationType.PartnerBuyBackId, NotificationFieldType.PartnerBuyBackId);
        ClearIntentExtra(NotificationType.CorporateOrderOutId, NotificationFieldType.CorporateOrderOutId);
        ClearIntentExtra(NotificationType.CorporateOrderEnterId, NotificationFieldType.CorporateOrderEnterId);
        // The loop steps through numeric enum values, so it relies on Task to PromoMaterialRate
        // being consecutive numbers, each with a NotificationType member of the same number.
        for (NotificationFieldType type = NotificationFieldType.Task; type <= NotificationFieldType.PromoMaterialRate; type++)
        {
            ClearIntentExtra((NotificationType)type, type);
        }
    }

    private void ClearIntentExtra(NotificationType type, NotificationFieldType fieldType)
    {
        // RemoveExtra on a key that is not present leaves the intent unchanged, so clearing kinds
        // the intent never carried has no effect.
        Intent.RemoveExtra(type.ToString());
        Intent.RemoveExtra(fieldType.ToString());
    }

    #endregion

    protected override void OnDestroy()
    {
        // Extras are cleared before teardown, and the handler is detached so the notifier no
        // longer calls into or holds this destroyed activity.
        ClearIntentExtra();

        INotifierService? notifierService = IPlatformApplication.Current.Services.GetService<INotifierService>();
        notifierService.MainPageLoaded -= _onMainPageLoaded;

        base.OnDestroy();
    }
}
