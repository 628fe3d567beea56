/*
 * Tests the logger library against one web app that is set up once with two recording sinks and an
 * Information level. Each test clears both sinks, logs through a resolved or static logger, and
 * compares the exact lines each sink recorded. Refused setup calls, level filtering, tags,
 * exceptions and a second app are all checked this way. Loggers captured before UseApiLogger show
 * what the library gives too early.
 */
using Jalvavik.Api.Logger.Abstract;
using Jalvavik.Api.Logger.Dependency;
using Jalvavik.Api.Logger.Factory;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Jalvavik.Api.Logger.Tests;

// Records each call it receives as one line: kind|context|message|tags.
class RecordingSink(string name) : IApiLoggerSink
{
    /// <summary>
    /// Each entry is "kind|context|message|tags"; an untagged call ends with an empty field after
    /// the last bar.
    /// </summary>
    public List<string> Calls { get; } = [];
    public WebApplicationBuilder Builder { get; private set; }
    public WebApplication App { get; private set; }
    public string Name => name;

    public void Log(string context, ApiLogLevel logLevel, string message, (string Name, object TagValue)[] tags = null) =>
        Record(logLevel.ToString(), context, message, tags);

    public void LogEvent(string context, string message, (string Name, object TagValue)[] tags = null) =>
        Record("Event", context, message, tags);

    public void LogException(string context, Exception exception, (string Name, object TagValue)[] tags = null) =>
        Record("Exception", context, exception.Message, tags);

    public void ConfigureForServices(WebApplicationBuilder builder) => Builder = builder;

    public void ConfigureForApp(WebApplication app) => App = app;

    private void Record(string kind, string context, string message, (string Name, object TagValue)[] tags) =>
        Calls.Add($"{kind}|{context}|{message}|{string.Join(",", (tags ?? []).Select(t => $"{t.Name}={t.TagValue}"))}");
}

// ApiLoggerFactory keeps the app's services in a static field, so the tests share one configured app,
// and keep what the library gives before UseApiLogger.
static class ConfiguredApp
{
    public static readonly RecordingSink First = new("first");
    public static readonly RecordingSink Second = new("second");
    public static readonly WebApplicationBuilder Builder = WebApplication.CreateBuilder();
    public static readonly WebApplication App;
    public static readonly IApiLogger InstanceBefore;
    public static readonly Exception GenericInstanceBefore;
    public static readonly Exception LoggerBefore;

    static ConfiguredApp()
    {
        Builder.AddApiLogger(o =>
        {
            o.LogLevel = ApiLogLevel.Information;
            o.AddSink(First);
            o.AddSink(Second);
        });
        App = Builder.Build();
        // These three are captured before UseApiLogger so the tests can check what the library
        // returns before configuration.
        InstanceBefore = ApiLogger.Instance;
        // Record.Exception keeps the thrown exception, or null when nothing throws, so the static
        // constructor itself never fails.
        GenericInstanceBefore = Record.Exception(() => ApiLogger<ApiLoggerTests>.Instance);
        LoggerBefore = Record.Exception(() => App.Services.GetRequiredService<IApiLogger>());
        App.UseApiLogger();
    }
}

public class ApiLoggerTests
{
    private const string Context = nameof(ApiLoggerTests);

    /// <summary>
    /// xUnit makes a new instance per test, so this clears the shared sinks before every test.
    /// </summary>
    public ApiLoggerTests()
    {
        ConfiguredApp.First.Calls.Clear();
        ConfiguredApp.Second.Calls.Clear();
    }

    private static void AssertBothSinksGot(params string[] calls)
    {
        Assert.Equal(calls, ConfiguredApp.First.Calls);
        Assert.Equal(calls, ConfiguredApp.Second.Calls);
    }

    private static T Get<T>() => ConfiguredApp.App.Services.GetRequiredService<T>();

    [Fact]
    public void SetUpConfiguresSinksAndRegistersLoggers()
    {
        // ConfigureForServices receives the builder and ConfigureForApp the built app.
        Assert.Same(ConfiguredApp.Builder, ConfiguredApp.First.Builder);
        Assert.Same(ConfiguredApp.App, ConfiguredApp.Second.App);
        Assert.IsType<ApiLogger>(Get<IApiLogger>());
        Assert.IsType<ApiLogger<ApiLoggerTests>>(Get<IApiLogger<ApiLoggerTests>>());
    }

    [Fact]
    public void SetUpMistakesAreRefused()
    {
        // A null configure action is refused with InvalidOperationException rather than
        // ArgumentNullException.
        Assert.Throws<InvalidOperationException>(() => WebApplication.CreateBuilder().AddApiLogger(null));
        // The shared app already ran UseApiLogger, so a second call is refused.
        var again = Assert.Throws<InvalidOperationException>(() => ConfiguredApp.App.UseApiLogger());
        Assert.StartsWith("Already configured", again.Message);

        var options = new ApiLogOptions();
        Assert.Throws<ArgumentNullException>(() => options.AddSink(null));
        options.AddSink(new RecordingSink("same"));
        // Sink names must be unique within one options object.
        Assert.Throws<ArgumentException>(() => options.AddSink(new RecordingSink("same")));
    }

    [Fact]
    public void AnotherAppInTheSameProcessLogsToTheSinksItConfigured()
    {
        var made = new List<RecordingSink>();
        var builder = WebApplication.CreateBuilder();
        builder.AddApiLogger(o => { made.Add(new RecordingSink("own")); o.AddSink(made[^1]); });
        var app = builder.Build();
        app.UseApiLogger();
        ApiLoggerFactory.SetServiceProvider(ConfiguredApp.App.Services); // the other tests' static instances
        // The logger resolved from this app's services reaches only its own sink, not First or
        // Second.
        app.Services.GetRequiredService<IApiLogger>().LogError("own");

        var sink = Assert.Single(made);
        Assert.Same(builder, sink.Builder);
        Assert.Same(app, sink.App);
        // A non-generic logger uses "DefaultContextName" as its context.
        Assert.Equal(["Error|DefaultContextName|own|"], sink.Calls);
    }

    [Fact]
    public void MessagesReachEverySinkFromTheConfiguredLevelUp()
    {
        var logger = Get<IApiLogger<ApiLoggerTests>>();
        logger.LogTrace("trace");
        logger.LogDebug("debug");
        logger.LogInformation("information");
        logger.LogWarning("warning");
        logger.LogError("error");
        logger.LogCritical("critical");
        Get<IApiLogger>().Log("custom", ApiLogLevel.Warning, "plain");

        // Trace and Debug are absent because the level is Information; the plain Log call passes
        // its own context.
        AssertBothSinksGot($"Information|{Context}|information|", $"Warning|{Context}|warning|",
            $"Error|{Context}|error|", $"Critical|{Context}|critical|", "Warning|custom|plain|");
        Assert.False(logger.IsLevelEnabled(ApiLogLevel.Debug));
        Assert.True(logger.IsLevelEnabled(ApiLogLevel.Information));
        Assert.Equal("DefaultContextName", Get<IApiLogger>().ContextName);
    }

    [Fact]
    public void EventsReachEverySinkWithTheirTags()
    {
        // Tags render as name=value joined by commas, so the integer 2 appears as "2".
        Get<IApiLogger<ApiLoggerTests>>().LogEvent("signed up", [("user", "ada"), ("plan", 2)]);

        AssertBothSinksGot($"Event|{Context}|signed up|user=ada,plan=2");
    }

    [Fact]
    public void ExceptionsReachEverySink()
    {
        Get<IApiLogger>().LogException(new InvalidOperationException("boom"));

        AssertBothSinksGot("Exception|DefaultContextName|boom|");
    }

    [Fact]
    public void StaticInstancesGoThroughTheFactory()
    {
        // The instance taken before configuration is not an ApiLogger, and its call reaches no
        // sink, since only two lines are expected below.
        ConfiguredApp.InstanceBefore.LogCritical("dropped");
        Assert.IsNotType<ApiLogger>(ConfiguredApp.InstanceBefore);
        // The generic static instance threw when read before configuration instead of returning a
        // stand-by logger.
        Assert.IsType<InvalidOperationException>(ConfiguredApp.GenericInstanceBefore);

        ApiLogger.Instance.LogError("static");
        ApiLogger<ApiLoggerTests>.Instance.LogError("static generic");

        AssertBothSinksGot("Error|DefaultContextName|static|", $"Error|{Context}|static generic|");
    }

    [Fact]
    public void TaggedLoggerSendsTagsWithTheFullContextName()
    {
        // The context here is the type's full name, not the short name the IApiLogger<T> logger
        // uses.
        var logger = Get<IAPILogger<ApiLoggerTests>>();
        var context = typeof(ApiLoggerTests).FullName;
        // Dropped: a tagged Debug call is below this logger's starting level.
        logger.LogDebug("debug", [("user", "ada")]);
        logger.LogInformation("information", [("user", "ada")]);
        logger.LogException(new InvalidOperationException("boom"));
        // Dropped as well, until Level is lowered to Debug two lines below.
        logger.LogDebugException(new InvalidOperationException("debug boom"));
        logger.Level = ApiLogLevel.Debug;
        logger.LogDebugException(new InvalidOperationException("debug boom"));

        AssertBothSinksGot($"Information|{context}|information|user=ada", $"Exception|{context}|boom|",
            $"Exception|{context}|debug boom|");
        // After Level became Debug, Error is enabled and Trace is not.
        Assert.True(logger.IsLevelEnabled(ApiLogLevel.Error));
        Assert.False(logger.IsLevelEnabled(ApiLogLevel.Trace));
    }

    [Fact]
    public void LoggerMadeBeforeTheAppIsConfiguredThrows()
    {
        // Resolving IApiLogger from services before UseApiLogger failed with this exact message.
        var error = Assert.IsType<InvalidOperationException>(ConfiguredApp.LoggerBefore);
        Assert.Equal("Logger not configured!", error.Message);
    }
}
