/*
 * Redirects Console into a StringWriter and puts the stub host's log and operation service into
 * the static context, then checks the exact lines written on load and unload, on a failed load and
 * through the IikoSink Serilog sink.
 */
using System;
using System.IO;
using Plugin.Extension;
using Resto.Front.Api;
using Serilog;
using Xunit;

public class PluginTests
{
  private readonly StringWriter _console = new StringWriter();

  public PluginTests()
  {
    Console.SetOut(_console);
    PluginContext.Log = new ConsoleLog();
    PluginContext.Operations = new Operations(new Terminal(Guid.NewGuid(), "Till 7"), new Restaurant("Harbour Grill", "HG-7"));
  }

  /// <summary>
  /// Drops empty entries so the trailing newline adds no blank element.
  /// </summary>
  private string[] Lines => _console.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);

  [Fact]
  public void LoadAndUnloadLogInOrder()
  {
    new Plugin.EntryPoint().Dispose();
    Assert.Equal(new[]
    {
      "INFO Ixtano runs on terminal \"Till 7\" of restaurant \"Harbour Grill\"",
      "WARN Start project:\"iiko-ixtano\", version:\"0.5\", env:\"dev\"",
      "INFO Ixtano stops on terminal \"Till 7\"",
      "INFO Plugin stopped."
    }, Lines);
  }

  [Fact]
  public void LoadFailureIsLoggedWithItsException()
  {
    // With no operation service the load throws NullReferenceException, and the test passes only
    // if the entry point's constructor logs it instead of throwing.
    PluginContext.Operations = null;
    new Plugin.EntryPoint();
    Assert.StartsWith("ERROR Object reference not set to an instance of an object. System.NullReferenceException", _console.ToString());
  }

  [Fact]
  public void IikoSinkWritesEachLevelToItsLogMethod()
  {
    using (var logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.IikoSink().CreateLogger())
    {
      logger.Error(new Exception("boom"), "failed");
      logger.Error("error");
      logger.Information("info");
      logger.Debug("debug");
    }
    // Debug events are expected on Warn, and an exception's text follows its message after a
    // space.
    Assert.Equal(new[] { "ERROR failed System.Exception: boom", "ERROR error", "INFO info", "WARN debug" }, Lines);
  }
}
