/*
 * Renders one tab of a Tabs strip. Selection lives in the TabArgs that Tabs cascades: a tab counts
 * as selected when SelectedTabId equals its Id. A click writes the tab's Id there, asks Tabs to
 * re-render so every tab updates, and then passes the Id to OnClick. The Selected parameter only
 * pushes a selection into TabArgs when its value changes.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Threading.Tasks;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components
{
    public class TabItem : ComponentBase
    {
        [CascadingParameter(Name = "TabArgs")]
        public TabArgs TabArgs { get; set; }
        [Parameter]
        public string Class { get; set; }
        [Parameter]
        public EventCallback<string> OnClick { get; set; }
        [Parameter]
        public RenderFragment ChildContent { get; set; }
        [Parameter]
        public string Id { get; set; }
        [Parameter]
        public bool Selected { get; set; }

        /// <summary>
        /// Holds the last Selected value seen, so OnParametersSetAsync reacts only to changes.
        /// </summary>
        private bool lastSelectedParameterState = false;

        private bool _selected
        {
            get
            {
                return this.TabArgs?.SelectedTabId == Id;
            }
        }

        /// <summary>
        /// An Id is required; without one, initialisation fails with an exception.
        /// </summary>
        protected override Task OnInitializedAsync()
        {
            if (Id != null)
            {
                return base.OnInitializedAsync();
            }

            throw new Exception("Ошибка инициализации таба");
        }

        protected override Task OnParametersSetAsync()
        {
            // Only a change to true selects this tab; a change to false leaves SelectedTabId as it
            // is. A parent that keeps passing true after the user picked another tab does not take
            // the selection back, because the value did not change.
            if (Selected != lastSelectedParameterState)
            {
                lastSelectedParameterState = Selected;
                this.TabArgs.SelectedTabId = Selected ? Id : this.TabArgs.SelectedTabId;
            }

            return base.OnParametersSetAsync();
        }

        public async Task OnTabClicked()
        {
            this.TabArgs.SelectedTabId = Id;
            // Raises OnStateChange so Tabs re-renders and the other tabs lose their selected
            // class.
            this.TabArgs.StateHasChanged();
            await OnClick.InvokeAsync(Id);
        }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "li");
            __builder.AddAttribute(1, "class", "tab_selector_item panel_light " + Class + " " + (_selected ? "tab_selected" : ""));
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "align_center form_control touch");
            __builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnTabClicked));
            __builder.OpenElement(5, "div");
            __builder.AddAttribute(6, "class", "content_body_smallest text_overflow");
            // The check icon appears only when TabArgs enables it and this tab is selected.
            if (this.TabArgs.UseCheckIcons && _selected)
            {
                __builder.AddMarkupContent(7, "<i class=\"las la-check\"></i>");
            }
            __builder.AddContent(8, ChildContent);
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
