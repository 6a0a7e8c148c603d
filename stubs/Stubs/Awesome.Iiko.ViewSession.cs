// Stand-in for Awesome.Iiko.ViewSession: the real one hosts the plugin's WPF windows in iikoFront; there are none here.
namespace Awesome.Iiko.ViewSession
{
  public static class ViewSession
  {
    public static void Initialize() { }
    public static void Shutdown() { }
  }
}
