/*
 * Implements the Android side of the device service: it scales and re-encodes images as JPEG,
 * reads the Android ID and the package version name, fetches the Firebase push token, and opens
 * the store listing or a temp copy of a file through the MAUI launcher. Subscribers to
 * NewNotificationClicked hear of a click only when RiseNewNotificationClicked is called, and it
 * raises the event with a null sender.
 */
using Android.Content.PM;
using Android.Content;
using Android.Gms.Extensions;
using Android.Graphics;
using Android.Provider;
using Firebase.Messaging;

using Drarotor.RetailService.Maui.Services;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Maui.Platforms;
using Android.App;


namespace Drarotor.RetailService.Maui.Platforms;

public class DeviceService : IPlatformNativeDeviceService
{
    public event EventHandler<NotificationInfo> NewNotificationClicked;
    public byte[] ResizeImage(byte[] imageData, int size, int quality = 75)
    {
        var originalImage = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length);

        int width, height;

        // The original size is kept only when both sides are below size, and the image is still
        // re-encoded as JPEG. A 300x800 image with size 500 goes to the else branch and comes out
        // 187x500, since 500/800*300 = 187.5 is truncated.
        if (originalImage.Width < size && originalImage.Height < size)
        {
            width = originalImage.Width;
            height = originalImage.Height;
        }
        else
        {
            // The longer side becomes size and the other side keeps the aspect ratio, so 2000x1000
            // with size 500 gives 500x250. A square image takes the else branch and becomes size
            // by size.
            if (originalImage.Width > originalImage.Height)
            {
                width = size;
                height = (int)(((float)size / originalImage.Width) * (float)originalImage.Height);
            }
            else
            {
                height = size;
                width = (int)(((float)size / (float)originalImage.Height) * originalImage.Width);
            }
        }

        var resizedImage = Bitmap.CreateScaledBitmap(originalImage, width, height, false);

        using (var stream = new MemoryStream())
        {
            resizedImage.Compress(Bitmap.CompressFormat.Jpeg, quality, stream);
            return stream.ToArray();
        }
    }

    public string GetDeviceGuid() => Settings.Secure.GetString(Android.App.Application.Context.ContentResolver, Settings.Secure.AndroidId);

    public Version GetVersion()
    {
        var context = global::Android.App.Application.Context;

        var versionName = context
            .PackageManager!
            .GetPackageInfo(context.PackageName!, 0)!
            .VersionName;

        // The Version constructor throws unless the version name has a form such as 1.2 or 1.2.3.
        return new Version(versionName);
    }

    public async Task<string> GetPushToken()
    {
        var listener = new FirebaseListener();
        FirebaseMessaging.Instance.GetToken().AddOnCompleteListener(listener);
        // A failed Firebase task completes the listener with null, which becomes an empty string
        // here.
        string token = await listener.GetToken() ?? "";

        return token;
    }

    public void OpenAppStore()
    {
        Launcher.OpenAsync(new Uri("https://play.google.com/store/apps/details?id=" + AppInfo.PackageName));
    }

    public void RiseNewNotificationClicked(NotificationInfo notification) => NewNotificationClicked?.Invoke(null, notification);

    public async Task OpenFile(byte[] data, string fileName, string contentType)
    {
        string filePath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), fileName);
        File.WriteAllBytes(filePath, data);

        await Launcher.OpenAsync(
        new OpenFileRequest
        {
        File = new ReadOnlyFile(filePath, contentType)
        }

        );
    }
}
