/*
 * Do-nothing loggers that discard every call; the factory returns them when no provider or
 * registration is available, and Level is never consulted.
 */
using System;

namespace Jalvavik.Api.Logger;

using Jalvavik.Api.Logger.Abstract;

internal class ApiNullLogger : IApiLogger
{
    public ApiLogLevel Level { get; set; }
    public string ContextName => "DefaultContextName";

    public void Log(string context, ApiLogLevel logLevel, string message)
    {
    }

    public void LogEvent(string context, string message, (string Name, object TagValue)[] tags = null)
    {
    }

    public void LogException(string context, Exception exception)
    {
    }
}

internal class ApiNullLogger<TLogger> : ApiNullLogger, IApiLogger<TLogger>;
