// Stand-in for the chain's API server: small helpers the route files share (current employee, errors
// in BaseError.Errors, paging, image rotation and thumbnails).
using Drarotor.RetailService.Common.Domain.Extensions;
using Drarotor.RetailService.Mobile.Domain;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Processing;

namespace RetailServiceApi;

public static class Helpers
{
    /// <summary>
    /// The signed-in employee whose token came with the request.
    /// </summary>
    public static EmployeeRecord Me(this HttpContext context) => (EmployeeRecord)context.Items[nameof(EmployeeRecord)];

    public static T Error<T>(this T response, string message) where T : BaseError
    {
        response.SetSummaryError(message);
        return response;
    }

    /// <summary>
    /// Pages are counted from 1; a page size of 0 gives everything.
    /// </summary>
    public static List<T> Page<T>(this IEnumerable<T> items, int pageIndex, int pageSize) =>
        pageSize <= 0 ? items.ToList() : items.Skip((Math.Max(pageIndex, 1) - 1) * pageSize).Take(pageSize).ToList();

    /// <summary>
    /// The bytes of an image sent or kept as a data URL (or as bare base64); null when it isn't base64.
    /// </summary>
    public static byte[] FromDataUrl(string image)
    {
        if (image == null)
            return null;
        var start = image.IndexOf("base64,", StringComparison.Ordinal);
        var base64 = start < 0 ? image : image[(start + "base64,".Length)..];
        var bytes = new byte[base64.Length];
        return Convert.TryFromBase64String(base64, bytes, out var length) ? bytes[..length] : null;
    }

    /// <summary>
    /// Why the bytes can't be taken as a photo, or null when they can.
    /// </summary>
    public static string PhotoError(byte[] bytes)
    {
        if (bytes is not { Length: > 0 })
        {
            return "Фотография не загружена";
        }
        return Image.Identify(bytes) == null ? "Файл не является изображением" : null;
    }

    /// <summary>
    /// Turns a picture a quarter turn, keeping its format.
    /// </summary>
    public static byte[] Rotate(byte[] bytes, bool clockwise)
    {
        using var image = Image.Load(bytes, out var format);
        image.Mutate(i => i.Rotate(clockwise ? RotateMode.Rotate90 : RotateMode.Rotate270));
        using var stream = new MemoryStream();
        image.Save(stream, format);
        return stream.ToArray();
    }

    /// <summary>
    /// A kept photo as the app asks for it: a data URL, in low quality no larger than 300 on its longer side.
    /// </summary>
    public static string PhotoString(byte[] bytes, bool lowQuality) => (lowQuality ? Shrink(bytes, 300) : bytes).ToBase64String();

    /// <summary>
    /// A copy no larger than maxSize on its longer side, keeping its format.
    /// </summary>
    public static byte[] Shrink(byte[] bytes, int maxSize)
    {
        using var image = Image.Load(bytes, out var format);
        if (image.Width <= maxSize && image.Height <= maxSize)
        {
            return bytes;
        }
        image.Mutate(i => i.Resize(new ResizeOptions { Mode = ResizeMode.Max, Size = new Size(maxSize, maxSize) }));
        using var stream = new MemoryStream();
        image.Save(stream, format);
        return stream.ToArray();
    }
}
