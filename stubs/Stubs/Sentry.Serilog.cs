// Stand-in for Sentry.Serilog: a Serilog sink that hands events and breadcrumbs on to the Sentry SDK.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
  public class SentrySerilogOptions : SentryOptions
  {
    /// <summary>
    /// Both levels default to Verbose in this stub, so every event is sent unless they are set;
    /// Sentry.Serilog defaults them to Information and Error.
    /// </summary>
    public LogEventLevel MinimumBreadcrumbLevel { get; set; }
    public LogEventLevel MinimumEventLevel { get; set; }
  }
}

namespace Serilog
{
  public static class SentrySinkExtensions
  {
    public static LoggerConfiguration Sentry(this LoggerSinkConfiguration configuration, Action<SentrySerilogOptions> configure)
    {
      var options = new SentrySerilogOptions();
      configure(options);
      return configuration.Sink(new SentrySink(options));
    }
  }

  internal sealed class SentrySink : ILogEventSink, IDisposable
  {
    private readonly SentrySerilogOptions _options;
    private readonly IDisposable _sdk;

    public SentrySink(SentrySerilogOptions options)
    {
      _options = options;
      _sdk = SentrySdk.Init(options);
    }

    public void Emit(LogEvent logEvent)
    {
      var message = logEvent.RenderMessage();
      var level = (SentryLevel)Math.Max(0, (int)logEvent.Level - 1);
      if (logEvent.Level >= _options.MinimumEventLevel)
        SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = level });
      if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
        SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel)((int)level - 1));
    }

    public void Dispose() => _sdk.Dispose();
  }
}
