/*
 * Startup wiring in two steps: AddApiLogger runs the caller's option setup, lets each sink
 * register services, stores the options as a singleton and registers loggers as transients;
 * UseApiLogger then hands the built provider to the static factory and lets sinks configure the
 * app.
 */
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Jalvavik.Api.Logger.Abstract;
using Jalvavik.Api.Logger.Factory;

namespace Jalvavik.Api.Logger.Dependency;

public static class ApiInjectorExtension
{
    public static WebApplicationBuilder AddApiLogger(this WebApplicationBuilder builder,
        Action<ApiLogOptions> options)
    {
        if (options == null)
            throw new InvalidOperationException("options");

        var config = new ApiLogOptions();
        options.Invoke(config);
        config.ConfigureForServices(builder);
        // The same options instance is later read back and marked configured by UseApiLogger.
        builder.Services.AddSingleton(Options.Create(config));

        builder.Services.AddTransient<IApiLogger, ApiLogger>();
        builder.Services.AddTransient(typeof(IApiLogger<>), typeof(ApiLogger<>));
        builder.Services.AddTransient<IAPILogger, APILogger>();
        builder.Services.AddTransient(typeof(IAPILogger<>), typeof(APILogger<>));
        return builder;
    }

    public static WebApplication UseApiLogger(this WebApplication app)
    {
        ApiLoggerFactory.SetServiceProvider(app.Services);
        var logOptions = app.Services.GetRequiredService<IOptions<ApiLogOptions>>().Value;
        logOptions.ConfigureForApp(app);
        return app;
    }
}
