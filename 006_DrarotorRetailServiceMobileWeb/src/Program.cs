using System.Globalization;
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using Microsoft.Extensions.Logging;
using Drarotor.RetailService.Client;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Interfaces.Platform;
using Drarotor.RetailService.Mobile.Web;
using Drarotor.RetailService.Mobile.Web.Services;

// The browser host: the same components and registrations as the phone host, with the API address
// taken from wwwroot/appsettings.json. The app is written for Russian (texts, month names, dates parsed as
// dd.MM.yyyy), so it runs in ru-RU whatever the browser's language.
CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("ru-RU");
WebAssemblyHostBuilder builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("app");

// Code that asks for plain ILogger gets the logger of the root component.
builder.Services.AddSingleton<ILogger>(svc => svc.GetRequiredService<ILogger<App>>());

builder.Services.AddBlazorApplicationDependencies(builder.Configuration["ApiBaseAddress"]);

builder.Services.AddSingleton<IPlatformDeviceService, PlatformDeviceService>();
builder.Services.AddSingleton<IPlatformMediaService, PlatformMediaService>();
builder.Services.AddTransient<IPlatformStorageService, PlatformStorageService>();
builder.Services.AddSingleton<IPlatformResourceService, PlatformResourceService>();
builder.Services.AddSingleton<IPlatformExternalLinksService, PlatformExternalLinksService>();

await builder.Build().RunAsync();
