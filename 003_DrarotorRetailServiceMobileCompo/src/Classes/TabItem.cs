/*
 * Holds a tab's name, color style text and selected state.
 */
namespace Drarotor.RetailService.Mobile.Components.Classes;

public class TabItem
{
    public string Name { get; set; }

    public string ColorStyle { get; set; }

    public bool IsSelected { get; set; }
}
