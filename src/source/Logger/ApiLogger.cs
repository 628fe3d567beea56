/*
 * Fans log calls out to every sink registered in the singleton ApiLogOptions, filtering only plain
 * messages by level. The constructor refuses to run until options have been configured for both
 * services and the app, so instances can only be resolved after UseApiLogger. The generic subclass
 * replaces the context name with the display name of TLogger.
 */
using System;
using Microsoft.Extensions.Options;
using Jalvavik.Api.Logger.Abstract;
using Jalvavik.Api.Logger.Dependency;
using Jalvavik.Api.Logger.Factory;

namespace Jalvavik.Api.Logger;

public class ApiLogger : IApiLogger
{
    private const string LogDefaultContextName = "DefaultContextName";
    private readonly ApiLogOptions _options;

    public ApiLogger(IOptions<ApiLogOptions> options)
    {
        _options = options.Value;

        // Configured needs both AddApiLogger and UseApiLogger to have run; resolving a logger
        // earlier throws.
        if (!_options.Configured)
            throw new InvalidOperationException("Logger not configured!");

        Level = _options.LogLevel;
    }

    public static IApiLogger Instance => ApiLoggerFactory.Create();

    public ApiLogLevel Level { get; set; }

    string IApiLogger.ContextName => LogDefaultContextName;

    void IApiLogger.Log(string context, ApiLogLevel logLevel, string message)
    {
        // Skips messages below Level; LogEvent and LogException below have no such filter.
        if (Level > logLevel)
            return;

        foreach (var sink in _options.GetSinks())
            sink.Log(context, logLevel, message);
    }

    void IApiLogger.LogEvent(string context, string message, (string Name, object TagValue)[] tags)
    {
        foreach (var sink in _options.GetSinks())
            sink.LogEvent(context, message, tags);
    }

    void IApiLogger.LogException(string context, Exception exception)
    {
        foreach (var sink in _options.GetSinks())
            sink.LogException(context, exception);
    }
}

public class ApiLogger<TLogger>(IOptions<ApiLogOptions> options) : ApiLogger(options), IApiLogger<TLogger>
{
    /// <summary>
    /// Static, so the display name is computed once for each TLogger rather than per instance.
    /// </summary>
    private static string LogContextName = TypeNameHelper.GetTypeDisplayName(typeof(TLogger), false, false, false, '.');

    string IApiLogger.ContextName => LogContextName;

    public static new IApiLogger<TLogger> Instance => ApiLoggerFactory.Create<TLogger>();
}
