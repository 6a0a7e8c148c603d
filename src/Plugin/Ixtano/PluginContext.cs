/*
 * Copies the host terminal and restaurant from the Resto.Front.Api operation service into static
 * properties, which stay null until Initialize runs.
 */
using Resto.Front.Api;

namespace Plugin.Ixtano
{
  public static class PluginContext
  {
    public static ITerminal Terminal { get; private set; }
    public static IRestaurant Restaurant { get; private set; }

    public static void Initialize()
    {
      Terminal = Resto.Front.Api.PluginContext.Operations.GetHostTerminal();
      Restaurant = Resto.Front.Api.PluginContext.Operations.GetHostRestaurant();
    }
  }
}
