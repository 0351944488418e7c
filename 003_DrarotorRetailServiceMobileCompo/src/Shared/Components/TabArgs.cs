using System;

namespace Drarotor.RetailService.Mobile.Components.Shared.Components
{
    public class TabArgs
    {
        /// <summary>
        /// Использование иконок с галочками
        /// </summary>
        public bool UseCheckIcons { get; set; }
        /// <summary>
        /// Идентификация выбранной вкладки
        /// </summary>
        public string SelectedTabId { get; set; }
        public EventHandler OnStateChange { get; set; }

        public void StateHasChanged()
        {
            // The event is raised without a null check, so a Tabs must have subscribed before any
            // tab is clicked.
            OnStateChange(null, EventArgs.Empty);
        }

    }
}
