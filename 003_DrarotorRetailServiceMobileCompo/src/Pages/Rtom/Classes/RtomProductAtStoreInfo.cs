/*
 * Pairs a product SAP code with its total count at a store.
 */
using System.Text.Json;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Classes;

public class RtomProductAtStoreInfo
{
    public string SapCode { get; set; }
    public int TotalCount { get; set; }
}
