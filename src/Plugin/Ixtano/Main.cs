/*
 * Logs through Serilog the plugin's start and stop with the host terminal and restaurant names;
 * PluginContext.Initialize must run first, or these calls throw.
 */
using System;
using System.Collections.Generic;
using Serilog;

namespace Plugin.Ixtano
{
  public static class Main
  {
    public static void Run(Stack<IDisposable> subscriptions)
    {
      Log.Information("Ixtano runs on terminal {TerminalName} of restaurant {RestaurantName}",
        PluginContext.Terminal.Name, PluginContext.Restaurant.Name);
    }

    public static void Stop()
    {
      Log.Information("Ixtano stops on terminal {TerminalName}", PluginContext.Terminal.Name);
    }
  }
}
