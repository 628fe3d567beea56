/*
 * Severities from lowest to highest; a logger passes its configured level and everything above it.
 */
namespace Jalvavik.Api.Logger.Abstract;

public enum ApiLogLevel
{
    Trace,
    Debug,
    Information,
    Warning,
    Error,
    Critical
}
