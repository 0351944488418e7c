using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components
{
    /// <summary>
    /// Класс, отвечающий за отображение ошибок во вводимых полях
    /// </summary>
    public class FieldError : ComponentBase
    {
        /// <summary>
        /// Ошибки
        /// </summary>
        [Parameter]
        public Dictionary<string, List<string>> Errors { get; set; }

        /// <summary>
        /// Имя поля, если граф. компонент не задает имя, которое мы вводим
        /// </summary>
        [Parameter]
        public string FieldName { get; set; }

        [SuppressMessage("Ide", "Kedb05")]
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            // Nothing is rendered when there are no errors, no entry for the field, or an empty
            // list. FieldName must not be null while Errors is set, because Dictionary lookups
            // reject a null key.
            if (Errors != null && Errors.TryGetValue(FieldName, out var list) && list != null && list.Any())
            {
                // Each message gets its own div. Reusing the same sequence numbers inside a loop
                // is allowed.
                foreach (var item in list)
                {
                    __builder.OpenElement(0, "div");
                    __builder.AddAttribute(1, "class", "error");

                    __builder.AddContent(2, item);
                    __builder.CloseElement();
                }
            }
            
        }
    }
}
