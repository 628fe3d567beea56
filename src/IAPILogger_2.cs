/*
 * Makes the shortcuts use the display name of TLogger as their context.
 */
namespace Jalvavik.Api.Logger.Abstract;

public interface IAPILogger<TLogger>: IAPILogger
{
    string IAPILogger.ContextName =>
        TypeNameHelper.GetTypeDisplayName(typeof(TLogger), true, false, false, '.');
}
