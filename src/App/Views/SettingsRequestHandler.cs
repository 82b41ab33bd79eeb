using Alerts;

using Charting;

using Support;

using System;
using System.Collections.Generic;

using TestCentre;

namespace App.Views
{
  /// <summary>
  /// Returns the server settings to a device.
  /// </summary>
  internal class SettingsRequestHandler : DeviceCommand
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SettingsRequestHandler"/> class.
    /// </summary>
    /// <param name="device">The device.</param>
    public SettingsRequestHandler(DeviceTable device) : base(device)
    {
    }

    /// <summary>
    /// Handles the specified command.
    /// </summary>
    /// <param name="command">The command.</param>
    /// <param name="data">The request data.</param>
    /// <returns>The response.</returns>
    public override Dictionary<string, object> Handle(string command, Dictionary<string, object> data)
    {
      if (command.Equals(StringTable.GetSettingsCommand(), StringComparison.OrdinalIgnoreCase))
      {
        // The settings value is read from the request's settings key before the response is built.
        return BuildSettingsResponse(JsonListHelper.GetValue<Dictionary<string, object>>(data, StringTable.GetSettingsKey()));
      }
      return new Dictionary<string, object>
      {
        [StringTable.GetSuccessKey()] = false,
        [StringTable.GetString50()] = StringTable.GetUnknownCommandMessage()
      };
    }

    /// <summary>
    /// Builds the settings response.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns>The response.</returns>
    public Dictionary<string, object> BuildSettingsResponse(Dictionary<string, object> request)
    {
      // The request is not read; every caller receives the same server settings plus its own
      // device id.
      Dictionary<string, object> response = new Dictionary<string, object>();
      Dictionary<string, object> data = new Dictionary<string, object>();
      Dictionary<string, object> settings = ServerSettings.GetInstance().ToArray();
      // The device id is written into this settings map so each device is told its own id.
      settings[StringTable.GetDeviceIdKey()] = Device.Id;
      data[StringTable.GetSettingsKey()] = settings;
      response[StringTable.GetSuccessKey()] = true;
      response[StringTable.GetString50()] = StringTable.GetSettingsLoadedMessage();
      response[StringTable.GetDataKey()] = data;
      return response;
    }
  }
}
