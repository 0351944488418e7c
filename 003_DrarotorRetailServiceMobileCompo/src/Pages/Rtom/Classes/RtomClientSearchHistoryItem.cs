/*
 * Holds a client's mobile phone and full name as one search history entry.
 */
using System.Text.Json;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Classes;

public class RtomClientSearchHistoryItem
{
    public string MobilePhone { get; set; }
    public string FullName { get; set; }
}
