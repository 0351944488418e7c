/*
 * Renders a bottom sheet over a dimming overlay. The user can close it by tapping the overlay or
 * by dragging the panel downward. Mouse and touch handlers feed one shared drag state (_mouseDown,
 * _mouseMove, _currentOffset) through _beginTouch, _moveTouch and _endTouch, in that order.
 * _moveTouch writes an inline translateY into _panelStyle so the panel follows the pointer, and
 * _endTouch resets that state and decides whether to raise OnClose. The body sits in a
 * RenderContent whose captured reference gets PreventChildRender calls from the pointer handlers
 * and a StartChildRender call when a gesture ends.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Threading.Tasks;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Components.Extensions;
using Drarotor.RetailService.Mobile.Components.Interfaces;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components
{
    public class BottomForm : ComponentBase
    {
        #region injects

        /// <summary>
        /// Read once in OnInitialized to choose the height cap for the content area.
        /// </summary>
        [Inject]
        private IPlatformDeviceService PlatformDeviceService { get; set; }
        /// <summary>
        /// Used by _endTouch to measure the inner panel through the GetBoundingClientRect
        /// extension.
        /// </summary>
        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        #endregion

        #region fields

        /// <summary>
        /// Captured only while ShowDialog is true, because the RenderContent is rendered only then.
        /// </summary>
        private RenderContent _content;
        /// <summary>
        /// The dialog_panel_bottom element; its height sets how far a drag must go to close the
        /// form.
        /// </summary>
        private ElementReference _innerPanel;
        /// <summary>
        /// True from a press until _endTouch; _moveTouch ignores movement while it is false.
        /// </summary>
        private bool _mouseDown;
        /// <summary>
        /// Set by any move during a press; _endTouch uses it to tell a drag from a tap.
        /// </summary>
        private bool _mouseMove;
        private string _panelStyle;
        /// <summary>
        /// Vertical pointer position at the press; drag distance is measured from it.
        /// </summary>
        private double _currentOffset;
        /// <summary>
        /// Height cap in vh for the content area when IsFullscreen is false.
        /// </summary>
        int _maxHeight;
        private string _emptypanelStyle;
        private string _movepanelStyle;

        #endregion

        /// <summary>
        /// Флаг, отвечающий за показ формы
        /// </summary>
        [Parameter]
        public bool ShowDialog { get; set; }

        /// <summary>
        /// Тело формы
        /// </summary>
        [Parameter]
        public RenderFragment Body { get; set; }

        [Parameter]
        public EventCallback OnClose { get; set; }

        [Parameter]
        public bool IsLoading { get; set; }

        [Parameter]
        public bool IsFullscreen { get; set; }

        protected override void OnInitialized()
        {
            // Web gets 80 and every other platform gets 90; the value becomes a vh max-height, so
            // on the web the sheet takes at most 80vh.
            _maxHeight = PlatformDeviceService.PlatformType == PlatformType.Web ? 80 : 90; 
            _emptypanelStyle = "";
            // _moveTouch fills in the {0}; the zero transition duration makes the panel track the
            // pointer without animating each step.
            _movepanelStyle = "transform:translateY({0}px);transition-duration:0s;";
            // With no inline style, the panel starts where the stylesheet places it.
            _panelStyle = _emptypanelStyle;
            base.OnInitialized();
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // The overlay carries the main gesture handlers and stops each of these events from
            // propagating past it. These handlers pass closeOnClick true, so a tap without a drag
            // closes the form.
            __builder.AddAttribute(1, "class", "dialog_overlay " + (ShowDialog ? "dialog_overlay_show" : string.Empty));
            __builder.AddAttribute(2, "ontouchstart", EventCallback.Factory.Create<TouchEventArgs>(this, OnTouchStart));
            __builder.AddAttribute(3, "ontouchmove", EventCallback.Factory.Create<TouchEventArgs>(this, OnTouchMove));
            __builder.AddAttribute(4, "ontouchend", EventCallback.Factory.Create<TouchEventArgs>(this, OnTouchEnd));
            __builder.AddAttribute(5, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseUp));
            __builder.AddAttribute(6, "onmousemove", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseMove));
            __builder.AddAttribute(7, "onmousedown", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseDown));
            __builder.AddEventStopPropagationAttribute(8, "ontouchstart", true);
            __builder.AddEventStopPropagationAttribute(9, "ontouchmove", true);
            __builder.AddEventStopPropagationAttribute(10, "ontouchend", true);
            __builder.AddEventStopPropagationAttribute(11, "onmouseup", true);
            __builder.AddEventStopPropagationAttribute(12, "onmousemove", true);
            __builder.AddEventStopPropagationAttribute(13, "onmousedown", true);
            __builder.OpenElement(14, "div");
            __builder.AddAttribute(15, "class", "dialog_panel_bottom");
            __builder.AddAttribute(16, "style", _panelStyle);
            // The captured element is measured when a gesture ends.
            __builder.AddElementReferenceCapture(17, value => _innerPanel = value);
            __builder.OpenElement(18, "div");
            __builder.AddAttribute(19, "class", "dialog_content panel_light");
            // IsFullscreen overrides the platform cap with 100vh.
            __builder.AddAttribute(20, "style", "max-height: " + (IsFullscreen ? 100 : _maxHeight) + "vh;");
            __builder.OpenElement(21, "div");
            __builder.AddAttribute(22, "class", "bottom_form_fixed_top");
            // The top strip ends gestures with closeOnClick false, so a plain tap on it never
            // closes the form. Only a drag longer than half the panel height does.
            __builder.AddAttribute(23, "onmouseup", EventCallback.Factory.Create<MouseEventArgs>(this, OnMouseUpInner));
            __builder.AddAttribute(24, "ontouchend", EventCallback.Factory.Create<TouchEventArgs>(this, OnTouchEndInner));
            __builder.AddMarkupContent(25, "<div class=\"content_body panel_light\"><div class=\"strip_form\"></div></div>");
            __builder.CloseElement();
            __builder.AddMarkupContent(26, "\r\n\r\n            ");
            __builder.OpenElement(27, "div");
            __builder.AddAttribute(28, "class", "content_body no_overflow");
            __builder.AddAttribute(29, "style", "padding-top:40px;");
            // Every pointer event is stopped here, so presses, moves and releases inside the body
            // do not reach the overlay handlers. Working with the content therefore does not drag
            // or close the sheet.
            __builder.AddEventStopPropagationAttribute(30, "onmouseup", true);
            __builder.AddEventStopPropagationAttribute(31, "ontouchstart", true);
            __builder.AddEventStopPropagationAttribute(32, "ontouchmove", true);
            __builder.AddEventStopPropagationAttribute(33, "onmousemove", true);
            __builder.AddEventStopPropagationAttribute(34, "onmousedown", true);
            __builder.AddEventStopPropagationAttribute(35, "ontouchend", true);
            // The body subtree exists only while the form is shown, so the content and the
            // _content reference are created again on each opening.
            if (ShowDialog)
            {
                __builder.OpenComponent<RenderContent>(36);
                __builder.AddAttribute(37, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    // While IsLoading is true, the loader image replaces Body.
                    if (IsLoading)
                    {
                        __builder2.AddMarkupContent(38, "<div class=\"content_body align_center\"><img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_dark.svg\" alt></div>");
                    }
                    else
                    {
                        __builder2.AddContent(39, Body);
                    }
                }));
                __builder.AddComponentReferenceCapture(40, value => _content = (RenderContent)value);
                __builder.CloseComponent();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }

        #region logic

        /// <summary>
        /// Records the start of a press; both the mouse and the touch start handlers call it.
        /// </summary>
        private void _beginTouch(double offset)
        {
            _mouseDown = true;
            _currentOffset = offset;
        }

        private void _moveTouch(double offset)
        {
            if (_mouseDown)
            {
                _mouseMove = true;
                // Positive values mean downward movement, and the cast drops any fraction.
                // Example: a press at 300 and a pointer at 420 give 120, so the style becomes
                // translateY(120px). A pointer at 250 gives -50, which leaves the previous style
                // in place, so the panel is never pulled above its rest position.
                var move = (int)(offset - _currentOffset);
                if (move > 0)
                {
                    _panelStyle = string.Format(_movepanelStyle, move);
                }
            }
        }

        /// <summary>
        /// Ends a gesture and returns whether the form should close. The move flag and start offset
        /// are copied before the shared state is reset, so the reset happens on every path. Without
        /// a press it returns false. With closeOnClick and no movement it returns true at once.
        /// Otherwise it needs a drag longer than half the panel height. Example: height 400, press
        /// at 300 and release at 520 give 220 &gt; 200, so true; a release at 450 gives 150, so
        /// false.
        /// </summary>
        private async Task<bool> _endTouch(double offset, bool closeOnClick)
        {
            var tempMove = _mouseMove;
            var tempOffset = _currentOffset;
            // Pairs with the PreventChildRender calls made by the event handlers.
            _content.StartChildRender();
            _currentOffset = 0;
            _panelStyle = _emptypanelStyle;
            _mouseMove = false;
            if (_mouseDown)
            {
                _mouseDown = false;
                if (closeOnClick && tempMove == false)
                {
                    return true;
                }
                // The panel is measured through JS interop only when a drag may have happened, so
                // the tap path needs no round trip.
                BoundingClientRect rect = await JSRuntime.GetBoundingClientRect(_innerPanel);
                return tempMove && offset - tempOffset > rect.Height / 2;
            }
            return false;
        }

        #endregion

        #region events

        /// <summary>
        /// Mouse handlers use ClientY while touch handlers use PageY, so the two paths measure from
        /// different origins.
        /// </summary>
        private void OnMouseDown(MouseEventArgs e)
        {
            _beginTouch(e.ClientY);
            _content.PreventChildRender();
        }

        private void OnTouchStart(TouchEventArgs e)
        {
            _content.PreventChildRender();
            // Guards the read of the first touch point; when there is no point, no press is
            // recorded.
            if (e.ChangedTouches.Length > 0)
            {
                TouchPoint t = e.Touches[0];
                _beginTouch(t.PageY);
            }
        }

        private void OnMouseMove(MouseEventArgs e)
        {
            _content.PreventChildRender();
            _moveTouch(e.ClientY);
        }

        private void OnTouchMove(TouchEventArgs e)
        {
            _content.PreventChildRender();
            if (e.ChangedTouches.Length > 0)
            {
                TouchPoint t = e.Touches[0];
                _moveTouch(t.PageY);
            }
        }

        /// <summary>
        /// PreventChildRender is called both before and after the awaited close logic, around the
        /// StartChildRender inside _endTouch.
        /// </summary>
        private async Task OnMouseUp(MouseEventArgs e)
        {
            _content.PreventChildRender();
            var critery = await _endTouch(e.ClientY, true);
            if (critery)
            {
                if (OnClose.HasDelegate)
                {
                    await OnClose.InvokeAsync();
                }
            }
            _content.PreventChildRender();
        }

        private async Task OnTouchEnd(TouchEventArgs e)
        {
            _content.PreventChildRender();
            if (e.ChangedTouches.Length > 0)
            {
                // On touchend the lifted finger is listed in ChangedTouches, so the end position
                // is read from there.
                TouchPoint t = e.ChangedTouches[0];
                var critery = await _endTouch(t.PageY, true);
                if (critery)
                {
                    if (OnClose.HasDelegate)
                    {
                        await OnClose.InvokeAsync();
                    }
                }
            }
            _content.PreventChildRender();
        }


        private async Task OnCloseClick(MouseEventArgs e)
        {
            await OnClose.InvokeAsync();
        }

        /// <summary>
        /// Same flow as OnMouseUp but with closeOnClick false, for releases on the top strip.
        /// </summary>
        private async Task OnMouseUpInner(MouseEventArgs e)
        {
            _content.PreventChildRender();
            var critery = await _endTouch(e.ClientY, false);
            if (critery)
            {
                if (OnClose.HasDelegate)
                {
                    await OnClose.InvokeAsync();
                }
            }
            _content.PreventChildRender();
        }

        private async Task OnTouchEndInner(TouchEventArgs e)
        {
            _content.PreventChildRender();
            if (e.ChangedTouches.Length > 0)
            {
                TouchPoint t = e.ChangedTouches[0];
                var critery = await _endTouch(t.PageY, false);
                if (critery)
                {
                    if (OnClose.HasDelegate)
                    {
                        await OnClose.InvokeAsync();
                    }
                }
            }
            _content.PreventChildRender();
        }


        #endregion

    }
}
