/*
 * Receives test submissions from a device. A pending test moves to ongoing, and the test and
 * device records are updated. The submitted test is saved, and so is a snapshot image when one is
 * sent. Lecture updates in the same request are applied afterwards. The response always carries
 * the server settings with the device id, and any exception turns into a failure that carries the
 * exception message.
 */
using Alerts;

using App.Services;

using Charting;

using Support;

using System;
using System.Collections.Generic;
using System.Drawing;

using TestCentre;

namespace App.Views
{
  /// <summary>
  /// Receives test results submitted by a device.
  /// </summary>
  internal class TestResultRequestHandler : DeviceCommand
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="TestResultRequestHandler"/> class.
    /// </summary>
    /// <param name="device">The device.</param>
    public TestResultRequestHandler(DeviceTable device) : base(device)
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
      // Only the submit-test command is accepted, compared ordinally and ignoring case.
      if (command.Equals(StringTable.GetSubmitTestCommand(), StringComparison.OrdinalIgnoreCase))
      {
        return SubmitTestResult(data);
      }
      return new Dictionary<string, object>
      {
        [StringTable.GetSuccessKey()] = false,
        [StringTable.GetString50()] = StringTable.GetUnknownCommandMessage()
      };
    }

    /// <summary>
    /// Stores a submitted test result.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns>The response.</returns>
    public Dictionary<string, object> SubmitTestResult(Dictionary<string, object> request)
    {
      Dictionary<string, object> response = new Dictionary<string, object>();
      Dictionary<string, object> data = new Dictionary<string, object>();
      response[StringTable.GetDataKey()] = data;

      // Settings are built before the try, so failure responses still include them along with the
      // device id.
      Dictionary<string, object> settings = ServerSettings.GetInstance().ToArray();
      settings[StringTable.GetDeviceIdKey()] = Device.Id;
      data[StringTable.GetSettingsKey()] = settings;

      try
      {
        if (request.ContainsKey(StringTable.GetTestKey()))
        {
          Dictionary<string, object> test = JsonListHelper.GetValue<Dictionary<string, object>>(request, StringTable.GetTestKey());
          string testCode = test[StringTable.GetTestCodeKey()].ToString();
          TestTable testTable = TestTableRepository.FindTestByCode(testCode);
          // Only a pending test gets the status change, the device update and the start-count
          // increment. Later submissions of the same test skip this block but are still saved
          // below.
          if (testTable.IsPending())
          {
            testTable.LastDeviceCode = Device.Code;
            Device.LastTestCode = testCode;
            Device.LastRegno = testTable.Regno;
            Device.OngoingExam = 1;
            testTable.Status = TestTable.ONGOING_STATUS;
            // The test is updated first, then the device is upserted, then the start count is
            // incremented.
            TestTableRepository.TryUpdateTest(testTable);
            DeviceRepository.UpsertDevice(Device);
            DeviceTestRepository.IncrementStartCount(testTable, Device);
          }

          // The submission is saved under its test code whatever the test's status.
          SubmissionStore store = new SubmissionStore();
          store.SaveData(testCode, test);

          if (test.ContainsKey(StringTable.GetSnapshotKey()))
          {
            // This regno comes from the submitted test dictionary, not from testTable.Regno.
            string regno = test[StringTable.GetRegnoKey()].ToString();
            Image snapshot = CustomGraphics.Base64StringToImage(test[StringTable.GetSnapshotKey()].ToString());
            ImageStore.SaveDatedImage(regno, testCode, DateTime.Now, snapshot);
          }
        }

        // Lecture updates do not depend on the test key. A request with neither key still returns
        // success.
        if (request.ContainsKey(StringTable.GetLectureUpdatesKey()))
        {
          Dictionary<string, object> updates = JsonListHelper.GetValue<Dictionary<string, object>>(request, StringTable.GetLectureUpdatesKey());
          LectureImporter.GetInstance().ApplyUpdates(updates);
        }
      }
      catch (Exception ex)
      {
        // If an exception is thrown after the submission was stored, the caller still gets a
        // failure, although the saved data stays in place.
        response[StringTable.GetSuccessKey()] = false;
        response[StringTable.GetString50()] = ex.Message;
        return response;
      }

      response[StringTable.GetSuccessKey()] = true;
      response[StringTable.GetString50()] = StringTable.GetString53();
      return response;
    }
  }
}
