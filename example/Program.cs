/*
 * Builds a small web app whose log calls go through the library to a console sink. The level and
 * the sink are set through AddApiLogger before Build, and UseApiLogger runs after Build and before
 * any logger is used. The one endpoint writes a greeting through both logger interfaces,
 * IApiLogger and IAPILogger.
 */
using Jalvavik.Api.Logger.Abstract;
using Jalvavik.Api.Logger.Dependency;

var builder = WebApplication.CreateBuilder(args);
builder.AddApiLogger(o =>
{
    o.LogLevel = ApiLogLevel.Information;
    o.AddSink(new ConsoleSink());
});

var app = builder.Build();
// Must follow Build: the tests show that a logger resolved before this call throws "Logger not
// configured!".
app.UseApiLogger();

app.MapGet("/greet/{name}", (string name, IApiLogger<Program> logger, IAPILogger<Program> tagged) =>
{
    // Debug is below the configured Information level, so the tests show the sink gets no call for
    // this line.
    logger.LogDebug($"Greeting {name}");
    logger.LogInformation($"Greeting {name}");
    logger.LogEvent("Greeted", [("name", name)]);
    // IAPILogger is a separate interface from IApiLogger; the tests show it reports the type's
    // full name as context.
    tagged.LogWarning($"Greeting {name} with tags", [("name", name)]);
    return $"Hello, {name}!";
});

app.Run();

// The app's own sink: prints each call it receives as one line on the console.
class ConsoleSink : IApiLoggerSink
{
    public string Name => "console";

    public void Log(string context, ApiLogLevel logLevel, string message, (string Name, object TagValue)[] tags = null) =>
        Print(logLevel.ToString(), context, message, tags);

    public void LogEvent(string context, string message, (string Name, object TagValue)[] tags = null) =>
        Print("Event", context, message, tags);

    public void LogException(string context, Exception exception, (string Name, object TagValue)[] tags = null) =>
        Print("Exception", context, exception.Message, tags);

    public void ConfigureForServices(WebApplicationBuilder builder) { }

    public void ConfigureForApp(WebApplication app) { }

    /// <summary>
    /// Null tags print as nothing, so an untagged call gives a line such as "[Information] Program:
    /// Greeting ada".
    /// </summary>
    private static void Print(string kind, string context, string message, (string Name, object TagValue)[] tags) =>
        Console.WriteLine($"[{kind}] {context}: {message}" +
            string.Concat((tags ?? []).Select(tag => $" {tag.Name}={tag.TagValue}")));
}
