/*
 * Renders the client tab as one panel holding an optional error summary, then either the chosen
 * client's details or a welcome screen for searching a client or choosing a product. The choice
 * depends only on whether ClientInfo has a non-empty ClientId, and every user action goes back to
 * the parent through the callback parameters.
 */
using Microsoft.AspNetCore.Components;
using System.Collections.Generic;
using System.Linq;
using Drarotor.RetailService.Mobile.Domain.Rtom.Models;

namespace Drarotor.RetailService.Mobile.Components.Pages.Rtom.Components.Tabs
{
    public class RtomClientTab : ComponentBase
    {
        [Parameter] public RtomClientInfo ClientInfo { get; set; }
        [Parameter] public EventCallback OnChooseProduct { get; set; }
        [Parameter] public EventCallback OnSearchClient { get; set; }
        [Parameter] public EventCallback OnClearClient { get; set; }
        [Parameter] public EventCallback OnEditClient { get; set; }

        private Dictionary<string, List<string>> _errors;

        /// <summary>
        /// Each integer passed to the builder is a sequence number that Blazor's diffing uses to
        /// match frames between renders, so each must stay fixed and distinct within this method.
        /// </summary>
        protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "panel_light content_body");

            // A null dictionary and an empty one both skip the summary; it renders only when at
            // least one key is present.
            if (_errors != null && _errors.Any())
            {
                __builder.OpenElement(2, "div");
                __builder.AddAttribute(3, "class", "content_body");

                __builder.OpenComponent<Drarotor.RetailService.Mobile.Components.Shared.Components.SummaryError>(4);
                __builder.AddComponentParameter(5, "Errors", _errors);
                __builder.CloseComponent(); // SummaryError closing

                __builder.CloseElement(); // div closing
            }

            // A null ClientInfo or an empty ClientId both lead to the welcome screen.
            if (!string.IsNullOrEmpty(ClientInfo?.ClientId))
            {
                __builder.OpenComponent<RtomClientView>(6);
                __builder.AddComponentParameter(7, "ClientInfo", ClientInfo);
                // Changing the client reuses the search callback, so it acts like a new search.
                __builder.AddComponentParameter(8, "OnChangeClient", EventCallback.Factory.Create(this, OnSearchClient));
                __builder.AddComponentParameter(9, "OnClearClient", EventCallback.Factory.Create(this, OnClearClient));
                __builder.AddComponentParameter(10, "OnEditClient", EventCallback.Factory.Create(this, OnEditClient));
                __builder.CloseComponent(); // RtomClientView closing
            }
            else
            {
                __builder.OpenComponent<RtomWelcome>(11);
                __builder.AddComponentParameter(12, "OnClientClicked", EventCallback.Factory.Create(this, OnSearchClient));
                __builder.AddComponentParameter(13, "OnProductClicked", EventCallback.Factory.Create(this, OnChooseProduct));
                // Always false here because this branch runs only when no client id is present.
                __builder.AddComponentParameter(14, "IsClientSet", false);
                __builder.CloseComponent(); // RtomWelcome closing
            }

            __builder.CloseElement(); // outer div closing
        }
    }
}
