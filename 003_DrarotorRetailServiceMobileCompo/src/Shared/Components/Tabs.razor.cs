/*
 * Hosts a tab strip and cascades one shared TabArgs, under the name TabArgs, to its TabItem
 * children. A TabItem raises OnStateChange on that object, and Tabs answers by re-rendering.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System;
using System.Threading.Tasks;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components
{
    public class Tabs : ComponentBase, IDisposable
    {
        private TabArgs _tabArgs = new TabArgs();
        [Parameter]
        public bool UseCheckIcons { get; set; }
        [Parameter]
        public RenderFragment ChildContent { get; set; }

        protected override Task OnParametersSetAsync()
        {
            _tabArgs.UseCheckIcons = UseCheckIcons;
            // Removing before adding keeps a single subscription however often parameters are set.
            _tabArgs.OnStateChange -= Updated;
            _tabArgs.OnStateChange += Updated;
            return base.OnParametersSetAsync();
        }

        private async void Updated(object? sender, EventArgs args)
        {
            // The re-render is routed through the component's dispatcher with InvokeAsync.
            await InvokeAsync(StateHasChanged);
        }

        public virtual void Dispose()
        {
            // Unsubscribes so TabArgs stops calling into a disposed component.
            _tabArgs.OnStateChange -= Updated;
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "ul");
            __builder.AddAttribute(1, "class", "tab tab_selector");
            __builder.OpenComponent<CascadingValue<TabArgs>>(2);
            __builder.AddAttribute(3, "Name", "TabArgs");
            __builder.AddAttribute(4, "Value", _tabArgs);
            __builder.AddAttribute(5, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(6, ChildContent);
            }));
            __builder.CloseComponent();
            __builder.CloseElement();
        }
    }
}
