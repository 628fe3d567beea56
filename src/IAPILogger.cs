/*
 * Defines the logger contract: implementers supply Level and the two core methods, and default
 * interface members route the level-named shortcuts through them with ContextName.
 */
namespace Jalvavik.Api.Logger.Abstract;

using System;

public interface IAPILogger
{
    ApiLogLevel Level { get; set; }

    void LogException(string context, Exception exception, bool isDebug, (string name, object value)[]? tags = null);

    void Log(string context, ApiLogLevel logLevel, string message, (string name, object value)[]? tags = null);

    /// <summary>
    /// Fallback context used by every shortcut below unless an inheriting interface overrides it.
    /// </summary>
    public string ContextName => "DefaultContextName";

    /// <summary>
    /// Uses the same comparison that APILogger.Log uses to skip entries.
    /// </summary>
    public bool IsLevelEnabled(ApiLogLevel logLevel) => Level <= logLevel;

    /// <summary>
    /// Passes isDebug false, so APILogger forwards these exceptions whatever Level is.
    /// </summary>
    public void LogException(Exception exception, (string name, object value)[]? tags = null) =>
        LogException(ContextName, exception, false, tags);

    public void LogDebugException(Exception exception, (string name, object value)[]? tags = null) =>
        LogException(ContextName, exception, true, tags);

    /// <summary>
    /// Each shortcut fixes only the level and context, and filtering happens in the core Log.
    /// </summary>
    public void LogTrace(string message, (string name, object value)[]? tags = null) =>
        Log(ContextName, ApiLogLevel.Trace, message, tags);

    public void LogDebug(string message, (string name, object value)[]? tags = null) =>
        Log(ContextName, ApiLogLevel.Debug, message, tags);

    public void LogInformation(string message, (string name, object value)[]? tags = null) =>
        Log(ContextName, ApiLogLevel.Information, message, tags);

    public void LogWarning(string message, (string name, object value)[]? tags = null) =>
        Log(ContextName, ApiLogLevel.Warning, message, tags);

    public void LogError(string message, (string name, object value)[]? tags = null) =>
        Log(ContextName, ApiLogLevel.Error, message, tags);

    public void LogCritical(string message, (string name, object value)[]? tags = null) =>
        Log(ContextName, ApiLogLevel.Critical, message, tags);
}
