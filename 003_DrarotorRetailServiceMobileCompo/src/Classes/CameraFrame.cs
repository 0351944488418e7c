namespace Drarotor.RetailService.Mobile.Components.Classes;

/// <summary>
/// One camera frame from the JavaScript getCameraFrame result: RGBA bytes, four per pixel, row by row.
/// </summary>
public class CameraFrame
{
    public int Width { get; set; }

    public int Height { get; set; }

    public byte[] Data { get; set; }
}
