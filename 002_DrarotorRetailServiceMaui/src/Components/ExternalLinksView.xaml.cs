/*
 * Shows a web page for an ExternalLink in an in-app panel that slides and fades in, and keeps a
 * label on the current URL. Each navigation is checked: reaching the link's success condition
 * cancels it, closes the panel and notifies the link. URLs outside the client base URL that the
 * link does not allow open in the system launcher. Closing animates out, hides the panel, then
 * blanks the web view.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System;
using Drarotor.RetailService.Mobile.Components.Classes;
using Drarotor.RetailService.Mobile.Domain;

namespace Drarotor.RetailService.Maui.Components;

public partial class ExternalLinksView : StackLayout
{
    ExternalLink _currentExternalLink;

    public ExternalLinksView()
    {
        InitializeComponent();
    }

    public void OpenUrl(ExternalLink link)
    {
        this.IsVisible = true;
        // The panel starts 150 units lower and fully transparent, so the slide (250 ms) and the
        // fade (100 ms) run together back to rest; neither is awaited.
        this.TranslationY = 150;
        this.Opacity = 0;
        this.TranslateTo(0, 0, 250);
        this.FadeTo(1, 100);

        _currentExternalLink = link;
        _externalLinksWebView.Source = link.Url;
        _externalViewCurrentUrlLabel.Text = link.Url;
        _externalViewTitleLabel.Text = link.Title;
    }

    public void CloseView()
    {
        Dispatcher.Dispatch(async () =>
        {
            this.TranslationY = 0;
            this.Opacity = 1;
            this.TranslateTo(0, 150, 150);
            await this.FadeTo(0.6, 150);
            this.IsVisible = false;

            // This is set after hiding, so the about:blank navigation it starts reaches the
            // Navigating handler with IsVisible already false and does not close the panel again.
            _externalLinksWebView.Source = "about:blank";
        });
    }

    public void TryGoBack()
    {
        if (_externalLinksWebView.CanGoBack)
        {
            _externalLinksWebView.GoBack();
            return;
        }

        CloseView();
    }

    private void _externalViewCloseButton_Pressed(object sender, EventArgs e)
    {
        CloseView();
    }

    private void _externalLinksWebView_Navigated(object sender, WebNavigatedEventArgs e)
    {
        _externalViewCurrentUrlLabel.Text = e.Url;
    }

    private void _externalLinksWebView_Navigating(object sender, WebNavigatingEventArgs e)
    {
        // A navigation with no current link, or to about:blank (as CloseView sends), only closes a
        // panel that is still visible.
        if (_currentExternalLink == null || e.Url == "about:blank")
        {
            if (IsVisible)
            {
                CloseView();
            }
            return;
        }

        if (_currentExternalLink.SuccessCondition?.Invoke(e.Url) == true)
        {
            e.Cancel = true;
            CloseView();
            _currentExternalLink.NotifyAboutSuccessCondition(e.Url);
        }
        else if (!e.Url.StartsWith(ClientConfig.GetBaseUrl()) && !_currentExternalLink.IsNavigateToUrlAllowed(e.Url))
        {
            e.Cancel = true;
            Launcher.OpenAsync(e.Url);
        }
    }
}
