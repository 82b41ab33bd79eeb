using System.Collections.Generic;

using TestCentre;

namespace App.Views
{
  /// <summary>
  /// Base of the handlers for one kind of device request: holds the calling device and hands the
  /// request's method and payload to the handler.
  /// </summary>
  internal abstract class DeviceCommand
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="DeviceCommand"/> class.
    /// </summary>
    /// <param name="device">The calling device.</param>
    protected DeviceCommand(DeviceTable device)
    {
      Device = device;
    }

    /// <summary>
    /// The device that sent the request.
    /// </summary>
    protected DeviceTable Device { get; }

    /// <summary>
    /// Runs the request.
    /// </summary>
    /// <param name="command">The request's method.</param>
    /// <param name="data">The request data.</param>
    /// <returns>The response.</returns>
    public Dictionary<string, object> Execute(string command, Dictionary<string, object> data)
    {
      return Handle(command, data);
    }

    /// <summary>
    /// Handles the specified command.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="data">The request data.</param>
    /// <returns>The response.</returns>
    public abstract Dictionary<string, object> Handle(string command, Dictionary<string, object> data);
  }
}
