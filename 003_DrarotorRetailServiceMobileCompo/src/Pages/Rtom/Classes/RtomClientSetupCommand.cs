/*
 * Groups a client's base command and notifications command so both can be passed around as one
 * setup.
 */
using System.Text.Json;
using Drarotor.RetailService.Mobile.Domain.Rtom.Commands;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Classes;

public class RtomClientSetupCommand
{
    public RtomClientBaseCommand BaseCommand { get; set; }
    public RtomNotificationsClientCommand NotificationsCommand { get; set; }
}
