/*
 * Renders a centred dialog over an overlay that becomes visible when ShowDialog is true. FullSize
 * switches three nested elements from a height-capped layout to one that fills the viewport. Body
 * is rendered inside a RenderContent only while the dialog is shown.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components
{
    /// <summary>
    /// Класс, отвечающий за подложку на основных формах
    /// </summary>
    public class PopUpForm : ComponentBase
    {
        /// <summary>
        /// Тело формы
        /// </summary>
        [Parameter]
        public RenderFragment Body { get; set; }

        /// <summary>
        /// Флаг, отвечающий за показ попапа
        /// </summary>
        [Parameter]
        public bool ShowDialog { get; set; }

        /// <summary>
        /// Флаг, отвечающий за принудительное разворачивание попапа на весь экран
        /// </summary>
        [Parameter]
        public bool FullSize { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "dialog_overlay " + (this.ShowDialog ? "dialog_overlay_show" : string.Empty));
            __builder.OpenElement(2, "div");
            __builder.AddAttribute(3, "class", "dialog");
            // FullSize removes the margin and stretches the dialog to full width and 100vh;
            // otherwise no inline style is set.
            __builder.AddAttribute(4, "style", this.FullSize ? "margin: 0px; min-width: 100%; height: 100vh;" : "");
            // Mousedown and touchend inside the dialog stop here, so handlers on enclosing
            // elements do not see presses and releases made on the dialog.
            __builder.AddEventStopPropagationAttribute(5, "onmousedown", true);
            __builder.AddEventStopPropagationAttribute(6, "ontouchend", true);
            __builder.OpenElement(7, "div");
            __builder.AddAttribute(8, "class", "panel_light content_body dialog_content");
            __builder.AddAttribute(9, "style", this.FullSize ? "height: 100%;" : "");
            __builder.OpenElement(10, "div");
            __builder.AddAttribute(11, "class", "dialog_body");
            // Without FullSize the body is capped at 85vh.
            __builder.AddAttribute(12, "style", this.FullSize ? "min-height: 100%; height: 100%;" : "max-height: 85vh;");
            // Body is not rendered while hidden, so its components are created when the dialog
            // opens and removed when it closes.
            if (this.ShowDialog)
            {
                __builder.OpenComponent<RenderContent>(13);
                __builder.AddAttribute(14, "ChildContent", (RenderFragment)(__builder2 =>
                {
                    __builder2.AddContent(15, this.Body);
                }));
                __builder.CloseComponent();
            }
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
            __builder.CloseElement();
        }
    }
}
