/*
 * Page shell with caption and header slots around a body; it collapses the header once the scroll
 * content has moved up past a threshold and turns a left-edge swipe into a back action. Scroll and
 * touch handlers only update fields and then call PreventChildRender on the RenderContent child,
 * so the re-render Blazor runs after each handler skips the body. Back and refresh clicks reach
 * the parent only when a callback is bound. The platform's top padding is fixed at initialization
 * and feeds both the header style and the scroll threshold.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

public partial class HeaderPage : ComponentBase
{
    [Inject]
    private IPlatformDeviceService PlatformDeviceService { get; set; }

    [Inject]
    private IJSRuntime JSRuntime { get; set; }

    [Parameter]
    public bool CanBack { get; set; }

    [Parameter]
    public string TopHeaderCaption { get; set; }

    [Parameter]
    public string Header1Caption { get; set; }

    [Parameter]
    public string Header2Caption { get; set; }

    [Parameter]
    public string Header3Caption { get; set; }

    [Parameter]
    public RenderFragment Body { get; set; }

    [Parameter]
    public EventCallback OnBackClick { get; set; }

    [Parameter]
    public EventCallback OnRefreshClick { get; set; }

    [Parameter]
    public EventCallback<int> OnTabItemClick { get; set; }

    [Parameter]
    public RenderFragment TopHeader { get; set; }

    [Parameter]
    public RenderFragment Header1 { get; set; }

    [Parameter]
    public RenderFragment Header2 { get; set; }

    [Parameter]
    public RenderFragment Header3 { get; set; }

    [Parameter]
    public bool TopHeaderAlwaysVisible { get; set; }
    [Parameter]
    public RenderFragment TopRight { get; set; }

    private const string _headerStyleComplete = "opacity:1;transform:none;";
    private string _headerStyle = "";
    private string _headerCaptionClass = "";
    private ElementReference _scrollElement;
    private RenderContent? _content;
    private string _pageClass;
    /// <summary>
    /// Starts far beyond any screen x, so no horizontal distance can pass the swipe test until a
    /// valid touch start resets it.
    /// </summary>
    private double _touchX = 10000;

    private async Task onScroll()
    {
        // Blazor re-renders after the handler's first await and again when it completes, so each
        // PreventChildRender call suppresses one of those body re-renders.
        _content!.PreventChildRender();

        var pos = await CommonExtensions.GetBoundingClientRect(JSRuntime, _scrollElement);

        // Collapse once the element's top has scrolled above its height minus 64 and the platform
        // padding; e.g. height 300 and padding 20 give a limit of 216, so Y = -220 collapses.
        if (pos != null && -pos.Y > pos.Height - 64 - _headerPaddingValue)
        {
            _headerStyle = _headerStyleComplete;
            _headerCaptionClass = "hide_caption";
        }
        else
        {
            _headerStyle = "";
            _headerCaptionClass = "";
        }

        _content!.PreventChildRender();
    }

    private async void onBackClick()
    {
        if (OnBackClick.HasDelegate)
        {
            await OnBackClick.InvokeAsync();
        }
    }

    private async Task onRefreshClick()
    {
        if (OnRefreshClick.HasDelegate)
        {
            await OnRefreshClick.InvokeAsync();
        }
    }

    private string _headerPaddingTopStyle;
    private int _headerPaddingValue;

    protected override void OnInitialized()
    {
        base.OnInitialized();

        _headerPaddingValue = StyleHelpers.GetPlatformIndentTopValue(PlatformDeviceService.PlatformType);
        _headerPaddingTopStyle = _headerPaddingValue > 0 ? $"padding-top: {_headerPaddingValue}px;" : "";
        // Chosen once from CanBack at initialization; a later CanBack change leaves the page class
        // as it was.
        _pageClass = CanBack ? "show_transition" : "show_fade";
    }

    double _touchY;
    bool _isTouch;

    private void ontouchstart(TouchEventArgs args)
    {
        // Only touches that start within 200 px of the left edge arm the back swipe.
        if(args.Touches != null && args.Touches.Length > 0 && args.Touches[0].ClientX < 200)
        {
            _touchX = args.Touches[0].ClientX;
            _touchY = args.Touches[0].ClientY;
            _isTouch = true;
        }
        else {
            _isTouch = false;
            _touchX = 10000;
            _touchY = 0;
        }
        _content!.PreventChildRender();
    }

    private void ontouchmove(TouchEventArgs args)
    {
        if (_isTouch && args.Touches != null && args.Touches.Length > 0) {
            var x = args.Touches[0].ClientX - _touchX;
            var y = args.Touches[0].ClientY - _touchY;
            // Back fires when the finger moves more than 80 px right while staying within 40 px
            // vertically; e.g. start (50,300) to (140,320) gives x 90 and y 20. Clearing _isTouch
            // first keeps one swipe from firing back more than once.
            if( x > 80 && y < 40 && y > -40) {
                _isTouch = false;
                onBackClick();
            }
        }
        _content!.PreventChildRender();
    }

    private void ontouchend()
    {
        _isTouch = false;
        _content!.PreventChildRender();
    }
}
