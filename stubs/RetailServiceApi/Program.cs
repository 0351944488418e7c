// Stand-in for the chain's API server, which can't be had here (nor SAP, Bitrix, Ozon, the Rtom loyalty
// system, SMS/Multifactor sign-in and MobileId behind it). It is not part of the app: it answers every
// route the app's API client calls (POST api/{Client}/{Method}) from the request and from in-memory state
// that starts from seed.json. Start: dotnet run --project stubs/RetailServiceApi --urls http://127.0.0.1:5080
using RetailServiceApi.Routes;

namespace RetailServiceApi;

public static class Program
{
    /// <summary>
    /// Routes that answer without a token: what the app calls before sign-in (config, version check,
    /// phone check, sending and exchanging codes, password sign-in), logout (called with a stale token
    /// before every sign-in) and the unhandled-error report.
    /// </summary>
    static readonly HashSet<string> _openRoutes = new(StringComparer.OrdinalIgnoreCase)
    {
        "/api/Account/GetClientServerConfig",
        "/api/Account/IsUpdateRequired",
        "/api/Account/CheckPhone",
        "/api/Account/GetMobileIdAuthorizeCode",
        "/api/Account/GetMobileIdToken",
        "/api/Account/GetTokenByPassword",
        "/api/Account/Logout",
        "/api/Employee/SendUnhandleError",
    };

    public static void Main(string[] args) => Build(args).Run();

    /// <summary>
    /// Builds the stand-in on the given URL with fresh state from seed.json, for tests that start and
    /// stop it in-process (StartAsync/StopAsync).
    /// </summary>
    public static WebApplication Build(string url) => Build(new[] { "--urls", url });

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(new WebApplicationOptions
        {
            Args = args,
            ContentRootPath = AppContext.BaseDirectory
        });
        // Names are matched as written (camelCase), as the app's client does: RtomProduct holds both
        // Barcode and BarCode, which collide when case is ignored.
        builder.Services.ConfigureHttpJsonOptions(o => o.SerializerOptions.PropertyNameCaseInsensitive = false);
        builder.Services.AddSingleton(StubState.Load(Path.Combine(AppContext.BaseDirectory, "seed.json")));
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.Services.AddCors(o => o.AddDefaultPolicy(p => p
            .WithOrigins("http://127.0.0.1:5000", "http://localhost:5000")
            .AllowAnyHeader()
            .AllowAnyMethod()));

        var app = builder.Build();
        var state = app.Services.GetRequiredService<StubState>();
        var gate = new SemaphoreSlim(1);

        app.UseCors();
        app.Use(async (ctx, next) =>
        {
            // One request at a time, so the handlers can read and change the state without locks.
            await gate.WaitAsync();
            try
            {
                if (ctx.Request.Path.StartsWithSegments("/api") && !_openRoutes.Contains(ctx.Request.Path))
                {
                    var employee = state.EmployeeByToken(ctx.Request.Headers.Authorization);
                    if (employee == null)
                    {
                        ctx.Response.StatusCode = StatusCodes.Status401Unauthorized;
                        return;
                    }
                    ctx.Items[nameof(EmployeeRecord)] = employee;
                }
                await next();
            }
            finally
            {
                gate.Release();
            }
        });

        app.MapAccount();
        app.MapContactToManager();
        app.MapContest();
        app.MapEmployee();
        app.MapHome();
        app.MapLombardPartnerDocument();
        app.MapMaterial();
        app.MapMaterialUinAssign();
        app.MapNews();
        app.MapPawnPzForPhoto();
        app.MapProfile();
        app.MapPromoMaterialRate();
        app.MapProviderWeightAssign();
        app.MapQuestionnaire();
        app.MapRtom();
        app.MapRtomCheck();
        app.MapSession();
        app.MapShopForBonuses();
        app.MapShowcaseRate();
        app.MapStoreFile();
        app.MapStoreInventory();
        app.MapStoreOrders();
        app.MapStorePhotoReport();
        app.MapTimeSheet();
        app.MapStoreTaskForPhoto();
        app.MapVaccinationChecker();
        app.MapVideoLesson();
        app.MapWorkerTask();
        app.MapWorkerTaskCompletion();
        return app;
    }
}
