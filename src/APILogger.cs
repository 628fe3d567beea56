/*
 * Filters log calls by a minimum level and forwards each remaining call to every sink that the
 * bound ApiLogOptions returns. Level starts from the options and can be changed later, and the
 * generic subclass only adds the type-based context name.
 */
namespace Jalvavik.Api.Logger;

using Microsoft.Extensions.Options;
using Jalvavik.Api.Logger.Abstract;
using Jalvavik.Api.Logger.Dependency;
using System;

internal class APILogger : IAPILogger
{
    private readonly ApiLogOptions _options;

    public APILogger(IOptions<ApiLogOptions> options)
    {
        _options = options.Value;

        if (!_options.Configured)
            throw new InvalidOperationException("Logger not configured!");
        Level = _options.LogLevel;
    }

    public ApiLogLevel Level { get; set; }

    public void Log(string context, ApiLogLevel logLevel, string message,
        (string name, object value)[]? tags = null)
    {
        // Entries whose level compares below Level are dropped before any sink is called.
        if (Level > logLevel)
            return;
        foreach (var sink in _options.GetSinks())
        {
            sink.Log(context, logLevel, message, tags);
        }
    }

    public void LogException(string context, Exception exception, bool isDebug,
        (string name, object value)[]? tags = null)
    {
        // Non-debug exceptions ignore Level entirely, while debug ones pass only when Level is at
        // or below Debug; sinks never receive the flag.
        if (isDebug && Level > ApiLogLevel.Debug)
            return;
        foreach (var sink in _options.GetSinks())
        {
            sink.LogException(context, exception, tags);
        }
    }
}

internal class APILogger<TLogger>(IOptions<ApiLogOptions> options)
    : APILogger(options), IAPILogger<TLogger>;
