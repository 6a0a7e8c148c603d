/*
 * Serves as the plugin entry point: the constructor configures Serilog (Sentry plus a host log
 * sink), initializes the view session and the Ixtano context, then starts Ixtano.Main, which fills
 * a shared subscription stack. Dispose undoes this in reverse: stop Main, dispose each
 * subscription, shut down the view session, then flush the logger. Startup exceptions are logged
 * through the host log instead of being thrown.
 */
using Awesome.Iiko.ViewSession;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Sentry.Serilog;
using System;
using System.Collections.Generic;
using System.Linq;
using Serilog;
using Plugin.Extension;

namespace Plugin
{
  [PluginLicenseModuleId(21016318)]
  public sealed class EntryPoint : IFrontPlugin
  {
    /// <summary>
    /// Filled by Ixtano.Main.Run; a stack, so Dispose releases subscriptions in reverse order of
    /// registration.
    /// </summary>
    private readonly Stack<IDisposable> subscriptions;

    public EntryPoint()
    {
      subscriptions = new Stack<IDisposable>();
      try
      {
        // The logger is built first so that later startup steps can reach Sentry; if any step
        // throws, the remaining steps are skipped.
        InitializeComponents();
        ViewSession.Initialize();
        Ixtano.Main.Run(subscriptions);
        // The Warning level matches MinimumEventLevel, so this start message is sent as a Sentry
        // event, not only a breadcrumb.
        Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", Consts.ProjectName, Consts.ReleaseVersion, Consts.ReleaseType);
      }
      catch (Exception e)
      {
        PluginContext.Log.Error(e.Message, e);
      }
    }

    private void InitializeComponents()
    {
      InitializeLogger();
      Ixtano.PluginContext.Initialize();
    }

    private static void InitializeLogger()
    {
      Log.Logger = new LoggerConfiguration()
        .Enrich.WithProperty("ProjectName", Consts.ProjectName)
        .Enrich.WithProperty("SourceName", Consts.SourceName)
        .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
        .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
        .WriteTo.Sentry(item =>
        {
          item.Dsn = "https://SENTRY_PUBLIC_KEY@sentry.example/0";
          item.SendDefaultPii = true;
          item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
          item.MaxBreadcrumbs = 300;
          item.Environment = Consts.ReleaseType;
          item.Release = Consts.ReleaseVersion;
          // Information and above are kept as breadcrumbs (up to 300); Warning and above are sent
          // as events.
          item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
          item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
          item.DefaultTags.Add("ProjectName", Consts.ProjectName);
          item.DefaultTags.Add("SourceName", Consts.SourceName);
          item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
          item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
          AddIikoTags(item);
        })
        .WriteTo.IikoSink()
        .CreateLogger();
    }

    private static void AddIikoTags(SentrySerilogOptions item)
    {
      // Runs while the logger is being built; if the host query throws, no logger is created and
      // the constructor's catch takes over.
      var currentTerminal = PluginContext.Operations.GetHostTerminal();
      item.DefaultTags.Add("TerminalId", currentTerminal.Id.ToString());
      item.DefaultTags.Add("TerminalName", currentTerminal.Name);

      var currentRestaurant = PluginContext.Operations.GetHostRestaurant();
      item.DefaultTags.Add("RestaurantName", currentRestaurant.Name);
      item.DefaultTags.Add("DepartmentCode", currentRestaurant.DepartmentCode);
    }

    public void Dispose()
    {
      // InvalidComObjectException is swallowed without logging, while any other exception is
      // logged.
      try
      {
        Ixtano.Main.Stop();
      }
      catch (System.Runtime.InteropServices.InvalidComObjectException)
      {
      }
      catch (Exception e)
      {
        PluginContext.Log.Error(e.Message, e);
      }

      while (subscriptions.Any())
      {
        // Each pop has its own try, so one failing subscription does not stop the rest from being
        // disposed.
        try
        {
          subscriptions.Pop().Dispose();
        }
        catch (System.Runtime.InteropServices.InvalidComObjectException)
        {
        }
        catch (Exception e)
        {
          PluginContext.Log.Error(e.Message, e);
        }
      }

      try
      {
        ViewSession.Shutdown();
      }
      catch (Exception e)
      {
        PluginContext.Log.Error(e.Message, e);
      }

      // Sends pending Serilog output; the final message therefore goes only to the host log.
      Log.CloseAndFlush();
      PluginContext.Log.Info("Plugin stopped.");
    }
  }
}
