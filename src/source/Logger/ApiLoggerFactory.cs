/*
 * Static access to loggers outside dependency injection, using the provider stored by
 * UseApiLogger.
 */
using System;
using Microsoft.Extensions.DependencyInjection;
using Jalvavik.Api.Logger.Abstract;

namespace Jalvavik.Api.Logger.Factory;

public static class ApiLoggerFactory
{
    private static IServiceProvider _serviceProvider;
    
    public static void SetServiceProvider(IServiceProvider serviceProvider)
    {
        _serviceProvider = serviceProvider;
    }
    
    public static IApiLogger Create()
    {
        // Before a provider is set, the non-generic Create falls back to a do-nothing logger,
        // whereas Create<TLogger> throws.
        if (_serviceProvider == null)
        {
            return new ApiNullLogger();
        }
        
        var instance = _serviceProvider.GetService<IApiLogger>();
        return instance ?? new ApiNullLogger();
    }
    
    public static IApiLogger<TLogger> Create<TLogger>()
    {
        if (_serviceProvider == null)
        {
            throw new InvalidOperationException("Service provider not set. Call SetServiceProvider before using Create.");
        }

        var instance = _serviceProvider.GetService<IApiLogger<TLogger>>();
        // A missing registration yields a do-nothing logger rather than null.
        return instance ?? new ApiNullLogger<TLogger>();
    }
}
