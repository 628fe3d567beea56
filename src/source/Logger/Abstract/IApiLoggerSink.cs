/*
 * Contract for a log destination: ApiLogOptions keys sinks by Name, fans log calls out to them,
 * and calls ConfigureForServices then ConfigureForApp during startup.
 */
using System;
using Microsoft.AspNetCore.Builder;

namespace Jalvavik.Api.Logger.Abstract;

public interface IApiLoggerSink
{
    string Name { get; }
    void LogException(string context, Exception exception, (string Name, object TagValue)[] tags = null);
    void Log(string context, ApiLogLevel logLevel, string message, (string Name, object TagValue)[] tags = null);
    void LogEvent(string context, string message, (string Name, object TagValue)[] tags = null);
    void ConfigureForServices(WebApplicationBuilder builder);
    void ConfigureForApp(WebApplication app);
}
