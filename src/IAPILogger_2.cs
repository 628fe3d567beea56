namespace Jalvavik.Api.Logger.Abstract;

public interface IAPILogger<TLogger>: IAPILogger
{
    public new string ContextName =>
        TypeNameHelper.GetTypeDisplayName(typeof(TLogger), true, false, false, '.');
}
