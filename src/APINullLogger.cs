/*
 * Implements the logger contract with methods that do nothing, so callers can log without sinks or
 * configured options; Level is stored but never read here.
 */
namespace Jalvavik.Api.Logger;

using Jalvavik.Api.Logger.Abstract;
using System;

internal class APINullLogger: IAPILogger
{
    public ApiLogLevel Level { get; set; }

    public void Log(string context, ApiLogLevel logLevel, string message,
        (string name, object value)[]? tags = null)
    { }

    public void LogException(string context, Exception exception, bool isDebug,
        (string name, object value)[]? tags = null)
    { }
}

internal class APINullLogger<TLogger>: APINullLogger, IAPILogger<TLogger>;
