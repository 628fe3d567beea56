/*
 * Defines the logging contract: implementers supply three context-taking methods plus the level,
 * and default interface methods route the context-free and per-level calls to them using
 * ContextName.
 */
using System;

namespace Jalvavik.Api.Logger.Abstract;

public interface IApiLogger
{
    string ContextName { get; }
    ApiLogLevel Level { get; set; }

    void LogEvent(string context, string message, (string Name, object TagValue)[] tags = null);
    void LogException(string context, Exception exception);
    void Log(string context, ApiLogLevel logLevel, string message);

    /// <summary>
    /// True when logLevel is not below Level in the enum's order; ApiLogger.Log applies the same
    /// test before writing.
    /// </summary>
    bool IsLevelEnabled(ApiLogLevel logLevel) => Level <= logLevel;

    void LogEvent(string message, (string Name, object TagValue)[] tags = null) => LogEvent(ContextName, message, tags);
    void LogException(Exception exception) => LogException(ContextName, exception);
    void LogTrace(string message) => Log(ContextName, ApiLogLevel.Trace, message);
    void LogDebug(string message) => Log(ContextName, ApiLogLevel.Debug, message);
    void LogInformation(string message) => Log(ContextName, ApiLogLevel.Information, message);
    void LogWarning(string message) => Log(ContextName, ApiLogLevel.Warning, message);
    void LogError(string message) => Log(ContextName, ApiLogLevel.Error, message);
    void LogCritical(string message) => Log(ContextName, ApiLogLevel.Critical, message);
}

/// <summary>
/// Generic marker so dependency injection can hand out a logger whose context is tied to TLogger.
/// </summary>
public interface IApiLogger<TLogger> : IApiLogger;
