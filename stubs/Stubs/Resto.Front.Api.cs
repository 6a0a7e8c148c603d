// Stand-in for Resto.Front.Api, iikoFront's plugin API: only the members the plugin calls; the host sets Log and Operations.
using System;

namespace Resto.Front.Api
{
  public interface IFrontPlugin : IDisposable { }

  public interface ILog
  {
    void Info(string message);
    void Warn(string message);
    void Error(string message);
    void Error(string message, Exception exception);
  }

  public interface ITerminal { Guid Id { get; } string Name { get; } }

  public interface IRestaurant { string Name { get; } string DepartmentCode { get; } }

  public interface IOperationService
  {
    ITerminal GetHostTerminal();
    IRestaurant GetHostRestaurant();
  }

  public static class PluginContext
  {
    public static ILog Log { get; set; }
    public static IOperationService Operations { get; set; }
  }
}

namespace Resto.Front.Api.Attributes
{
  public sealed class PluginLicenseModuleIdAttribute : Attribute
  {
    public PluginLicenseModuleIdAttribute(int moduleId) { }
  }
}
