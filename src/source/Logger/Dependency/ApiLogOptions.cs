/*
 * Holds the minimum level and the sinks keyed by name, and tracks the two startup phases;
 * ApiLogger only accepts the options once both phases have run, and each phase may run just once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalvavik.Api.Logger.Abstract;

namespace Jalvavik.Api.Logger.Dependency;

public class ApiLogOptions
{
    private bool _configuredForServices;
    private bool _configuredForApp;

    private IDictionary<string, IApiLoggerSink> _sinks { get; } = new Dictionary<string, IApiLoggerSink>();

    public bool Configured => _configuredForApp && _configuredForServices;

    /// <summary>
    /// Debug is used unless the setup callback changes it; ApiLogger copies it into its own Level
    /// at construction.
    /// </summary>
    public ApiLogLevel LogLevel { get; set; } = ApiLogLevel.Debug;

    public void AddSink(IApiLoggerSink sink)
    {
        ArgumentNullException.ThrowIfNull(sink);
        // Dictionary.Add throws on a second sink with the same Name.
        _sinks.Add(sink.Name, sink);
    }

    /// <summary>
    /// Returns a new list each call, so callers iterate a snapshot.
    /// </summary>
    public IList<IApiLoggerSink> GetSinks() => _sinks.Values.ToList();

    internal void ConfigureForServices(Microsoft.AspNetCore.Builder.WebApplicationBuilder builder)
    {
        if (_configuredForServices)
            throw new InvalidOperationException("Already configured for services");

        _configuredForServices = true;

        foreach (var sink in GetSinks())
            sink.ConfigureForServices(builder);
    }

    internal void ConfigureForApp(Microsoft.AspNetCore.Builder.WebApplication app)
    {
        if (_configuredForApp)
            throw new InvalidOperationException("Already configured for services");

        _configuredForApp = true;

        foreach (var sink in GetSinks())
            sink.ConfigureForApp(app);
    }
}
