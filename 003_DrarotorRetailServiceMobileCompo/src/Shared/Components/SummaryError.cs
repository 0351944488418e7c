/*
 * Renders the "summary" entry of a field-to-messages error dictionary as a div containing one h5
 * per message. It renders nothing when Errors is null or that entry is missing, null or empty.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Components;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components;

public class SummaryError : ComponentBase
{
    [Parameter]
    public string? Class { get; set; }
    
    [Parameter]
    public Dictionary<string, List<string>>? Errors { get; set; }
    
    protected override void BuildRenderTree(Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
    {
        // Only the "summary" key is read, and every other key in Errors is ignored.
        if (Errors != null && Errors.TryGetValue("summary", out var messages) && messages != null &&
            messages.Any())
        {
            __builder.OpenElement(0, "div");
            // Class is appended after a space, so a null Class leaves only a trailing space after
            // the fixed classes.
            __builder.AddAttribute(1, "class", "content_header block_info_alt_error " + Class);

            foreach (var item in messages)
            {
                __builder.OpenElement(2, "h5");
                __builder.AddContent(3, item);
                __builder.CloseElement();
            }

            __builder.CloseElement();
        }
    }
}
