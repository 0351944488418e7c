/*
 * Renders a loading spinner over the whole overlay, visible when IsLoad is true, with the caller's
 * class and any extra attributes applied to the overlay.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components
{
    /// <summary>
    /// Класс, отвечающий за отображение индикатора загрузки поверх формы
    /// </summary>

    public class FormLoader : ComponentBase
    {
        /// <summary>
        /// Collects every attribute the caller sets that matches no other parameter.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> AdditionalAttributes { get; set; }

        [Parameter]
        public string Class { get; set; }

        [Parameter]
        public bool IsLoad { get; set; }

        [SuppressMessage("Ide", "Kedb05")]
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            // IsLoad adds dialog_overlay_show; Class goes last, and a null Class adds nothing.
            __builder.AddAttribute(1, "class", "dialog_overlay dialog_overlay_loading " + (this.IsLoad ? "dialog_overlay_show" : "") + " " + Class);
            // Splatted after the computed class, so a class attribute passed by the caller
            // replaces it.
            __builder.AddMultipleAttributes(2, (IEnumerable<KeyValuePair<string, object>>)this.AdditionalAttributes);
            __builder.AddMarkupContent(3, "<div class=\"dialog\"><div><img src=\"_content/Drarotor.RetailService.Mobile.Components/images/loader_dark.svg\" alt></div></div>");
            __builder.CloseElement();
        }
    }
}
