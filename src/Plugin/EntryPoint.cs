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
    private readonly Stack<IDisposable> subscriptions;

    public EntryPoint()
    {
      subscriptions = new Stack<IDisposable>();
      try
      {
        InitializeComponents();
        ViewSession.Initialize();
        Ixtano.Main.Run(subscriptions);
        Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}", "iiko-ixtano", "0.5", "dev");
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
        .Enrich.WithProperty("ProjectName", "iiko-ixtano")
        .Enrich.WithProperty("SourceName", "plugin")
        .Enrich.WithProperty("ReleaseVersion", "0.5")
        .Enrich.WithProperty("ReleaseType", "dev")
        .WriteTo.Sentry(item =>
        {
          item.Dsn = "https://SENTRY_PUBLIC_KEY@sentry.example/0";
          item.SendDefaultPii = true;
          item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
          item.MaxBreadcrumbs = 300;
          item.Environment = "dev";
          item.Release = "0.5";
          item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
          item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
          item.DefaultTags.Add("ProjectName", "iiko-ixtano");
          item.DefaultTags.Add("SourceName", "plugin");
          item.DefaultTags.Add("ReleaseVersion", "0.5");
          item.DefaultTags.Add("ReleaseType", "dev");
          AddIikoTags(item);
        })
        .WriteTo.IikoSink()
        .CreateLogger();
    }

    private static void AddIikoTags(SentrySerilogOptions item)
    {
      var currentTerminal = PluginContext.Operations.GetHostTerminal();
      item.DefaultTags.Add("TerminalId", currentTerminal.Id.ToString());
      item.DefaultTags.Add("TerminalName", currentTerminal.Name);

      var currentRestaurant = PluginContext.Operations.GetHostRestaurant();
      item.DefaultTags.Add("RestaurantName", currentRestaurant.Name);
      item.DefaultTags.Add("DepartmentCode", currentRestaurant.DepartmentCode);
    }

    public void Dispose()
    {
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

      Log.CloseAndFlush();
      PluginContext.Log.Info("Plugin stopped.");
    }
  }
}
