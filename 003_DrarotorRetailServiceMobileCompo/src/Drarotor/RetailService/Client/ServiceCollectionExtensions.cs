/*
 * Registers the app's services in the DI container, with one shared HttpClient aimed at the given
 * API base address. The API clients are created on each resolution, and all of them wrap that same
 * HttpClient. The HttpClient is built lazily, on its first resolution. At that point
 * IPlatformDeviceService must be resolvable, because it is fetched with GetService and the result
 * is dereferenced.
 */
using Microsoft.Extensions.DependencyInjection;
using System.Net.Security;
using Drarotor.RetailService.Api.Client;
using Drarotor.RetailService.Common.Domain;
using Drarotor.RetailService.Mobile.Components.Interfaces;
using Drarotor.RetailService.Mobile.Components.Services;

namespace Drarotor.RetailService.Client;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Регистрирует зависимости
    /// </summary>
    public static IServiceCollection AddBlazorApplicationDependencies(this IServiceCollection services, string apiBaseAddress)
    {
        services.AddSingleton<INotifierService, NotifierService>();
        services.AddSingleton<IStateManager, StateManager>();
        services.AddScoped<JsWrapperService>();
        // The lambda captures apiBaseAddress, and _getHttpClient runs only on first resolution.
        // Every later resolve returns that same instance.
        services.AddSingleton(sp => _getHttpClient(sp, apiBaseAddress));
        services.AddTransient<IMediaService, MediaService>();
        _addClients(services);

        return services;
    }

    /// <summary>
    /// Добавляет клиенты
    /// </summary>
    private static void _addClients(IServiceCollection services)
    {
        // Each client is transient, but every one of them gets the singleton HttpClient. So they
        // all share one base address and one handler.
        services.AddTransient(sp => new EmployeeClient(sp.GetService<HttpClient>()!));
        services.AddTransient(sp => new StoreOrdersClient(sp.GetService<HttpClient>()!));
        services.AddTransient(sp => new RtomClient(sp.GetService<HttpClient>()!));
        services.AddTransient(sp => new ShowcaseRateClient(sp.GetService<HttpClient>()!));
        services.AddTransient(sp => new QuestionnaireClient(sp.GetService<HttpClient>()!));
        services.AddTransient(sp => new StoreInventoryClient(sp.GetService<HttpClient>()!));
        services.AddTransient(sp => new PromoMaterialRateClient(sp.GetService<HttpClient>()!));
        services.AddTransient(sp => new ProviderWeightAssignClient(sp.GetService<HttpClient>()!));
        services.AddTransient(sp => new StoreFileClient(sp.GetService<HttpClient>()!));
        services.AddTransient(sp => new StoreTaskForPhotoClient(sp.GetService<HttpClient>()!));
    }

    /// <summary>
    /// Возвращает HTTP client
    /// </summary>
    private static HttpClient _getHttpClient(IServiceProvider sp, string apiBaseAddress)
    {
        // Made only when used: a browser throws on setting the certificate callback.
        Func<HttpClientHandler> handler = () => new HttpClientHandler
        {
            ServerCertificateCustomValidationCallback = (_, _, _, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None
        };
        
        // On PlatformType.Universal the default handler is used. On every other platform the
        // custom handler accepts a server certificate only when there are no SSL policy errors.
        var httpClient = sp.GetService<IPlatformDeviceService>()!.PlatformType == PlatformType.Universal ? new HttpClient() : new HttpClient(handler());
        // The Uri constructor throws on a relative or malformed address. Relative request paths
        // used by the clients are resolved against this base.
        httpClient.BaseAddress = new Uri(apiBaseAddress);
        return httpClient;
    }
}
