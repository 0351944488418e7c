/*
 * Holds an element's position and size in doubles, as filled from the JavaScript call in
 * GetBoundingClientRect.
 */
namespace Drarotor.RetailService.Mobile.Components.Classes;

public class BoundingClientRect
{
    public double X { get; set; }

    public double Y { get; set; }

    public double Width { get; set; }

    public double Height { get; set; }

    public double Top { get; set; }

    public double Right { get; set; }

    public double Bottom { get; set; }

    public double Left { get; set; }
}
