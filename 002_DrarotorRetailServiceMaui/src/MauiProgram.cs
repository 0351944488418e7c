/*
 * Builds the MAUI app. It registers the App class and the camera view, a custom logging provider,
 * and the Blazor web view with its application services pointed at the client base URL. It also
 * registers MainPage and the Android implementations of the platform service interfaces.
 */
using Camera.MAUI;
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Extensions.Logging;
using Drarotor.RetailService.Client;
using Drarotor.RetailService.Maui.Services;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;
using Drarotor.RetailService.Mobile.Domain;

namespace Drarotor.RetailService.Maui;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        MauiAppBuilder builder = MauiApp.CreateBuilder();
        builder
            .UseMauiApp<App>()
            .UseMauiCameraView();

        builder.Services.AddLogging(configure: configure => { configure.AddProvider(new CustomLoggerProvider()); });
        // Classes that ask for a plain ILogger, such as MainPage, get the logger whose category is
        // CustomLogger.
        builder.Services.AddSingleton<ILogger>(svc => svc.GetRequiredService<ILogger<CustomLogger>>());
        builder.Services.AddMauiBlazorWebView();

        builder.Services.AddBlazorApplicationDependencies(ClientConfig.GetBaseUrl());
        // A single MainPage lives for the whole app, built with its four services from this
        // container.
        builder.Services.AddSingleton<MainPage>();

        builder.Services.AddSingleton<IPlatformDeviceService, PlatformDeviceService>();
        builder.Services.AddSingleton<IPlatformNativeDeviceService, Platforms.DeviceService>();
        builder.Services.AddSingleton<IPlatformMediaService, PlatformMediaService>();
        // Transient: each resolution gets a new storage service, unlike the singletons around it.
        builder.Services.AddTransient<IPlatformStorageService, PlatformStorageService>();
        builder.Services.AddSingleton<IPlatformResourceService, PlatformResourceService>();
        builder.Services.AddSingleton<IPlatformExternalLinksService, PlatformExternalLinksService>();

        return builder.Build();
    }
}
