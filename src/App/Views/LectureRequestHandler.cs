/*
 * Answers three device commands: building a candidate's lecture package, checking a device through
 * the API service, and passing examiner updates to LectureImporter. Handle picks the handler by
 * command name, and any other command gets a failure response. Every response is a dictionary
 * keyed by StringTable keys, with a success flag and a GetString50 entry. BuildLectureResponse
 * keeps only the lectures whose content code the API service lists. It then groups them and adds
 * the candidate record, plus activities and lecture tests when the candidate has any.
 */
using App.Services;

using Charting;

using Support;

using System;
using System.Collections.Generic;

using TestCentre;
using CandidateRepository = App.Services.CandidateRepository;

namespace App.Views
{
  /// <summary>
  /// Answers lecture, device status and examiner requests from a device.
  /// </summary>
  internal class LectureRequestHandler : DeviceCommand
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="LectureRequestHandler"/> class.
    /// </summary>
    /// <param name="device">The device.</param>
    public LectureRequestHandler(DeviceTable device) : base(device)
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
      // Comparisons are ordinal and ignore case, so a device may send the command name in any
      // letter case.
      if (command.Equals(StringTable.GetLectureCommand(), StringComparison.OrdinalIgnoreCase))
      {
        return BuildLectureResponse(data);
      }
      if (command.Equals(StringTable.GetDeviceStatusCommand(), StringComparison.OrdinalIgnoreCase))
      {
        return GetDeviceStatus(data);
      }
      if (command.Equals(StringTable.GetExaminerStatusCommand(), StringComparison.OrdinalIgnoreCase))
      {
        return GetExaminerStatus(data);
      }
      // This unknown-command response has no data entry, unlike the lecture response.
      return new Dictionary<string, object>
      {
        [StringTable.GetSuccessKey()] = false,
        [StringTable.GetString50()] = StringTable.GetUnknownCommandMessage()
      };
    }

    /// <summary>
    /// Builds the lecture response for a candidate.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns>The response.</returns>
    public Dictionary<string, object> BuildLectureResponse(Dictionary<string, object> request)
    {
      Dictionary<string, object> response = new Dictionary<string, object>();
      Dictionary<string, object> data = new Dictionary<string, object>();
      // The data dictionary is attached before it is filled, so both early failure returns below
      // still carry the server settings.
      response[StringTable.GetDataKey()] = data;
      data[StringTable.GetSettingsKey()] = ServerSettings.GetInstance().ToArray();

      // If the request has no regno key, the indexer throws KeyNotFoundException, and that is not
      // caught here.
      string regno = request[StringTable.GetRegnoKey()].ToString();
      List<LectureTable> lectures = LectureRepository.FindLecturesByRegno(regno);
      List<LectureTable> availableLectures = new List<LectureTable>();
      Dictionary<string, Subject> subjects = ServiceLocator.GetApiService().Entries();

      // Lectures whose ContentCode is not a key of the API entries are dropped. For example, codes
      // A, B and C against entries holding A and C leave A and C.
      foreach (LectureTable lecture in lectures)
      {
        if (subjects.ContainsKey(lecture.ContentCode))
        {
          availableLectures.Add(lecture);
        }
      }

      // An empty list here covers both a candidate with no lectures and one whose lectures all
      // failed the filter.
      if (availableLectures.Count == 0)
      {
        response[StringTable.GetSuccessKey()] = false;
        response[StringTable.GetString50()] = StringTable.GetNoLecturesMessage();
        return response;
      }

      List<CourseGroup> groups = CourseGroup.CreateGroups(availableLectures, true);
      // This is a separate failure from the one above, with its own message, so the device can
      // tell no lectures from no groups.
      if (groups.Count == 0)
      {
        response[StringTable.GetSuccessKey()] = false;
        response[StringTable.GetString50()] = StringTable.GetNoGroupsMessage();
        return response;
      }

      List<Dictionary<string, object>> groupMaps = new List<Dictionary<string, object>>();
      foreach (CourseGroup group in groups)
      {
        groupMaps.Add(group.ToMap());
      }

      // The candidate is looked up with the same regno that selected the lectures.
      data[StringTable.GetCandidateKey()] = CandidateRepository.CandidatesByRegno[regno];
      data[StringTable.GetGroupsKey()] = groupMaps;

      List<LectureActivityTable> activities = LectureActivityRepository.GetByRegno(regno);
      List<LectureTestTable> lectureTests = LectureTestRepository.FindByRegno(regno);
      // Activities and lecture tests are added only when non-empty, so a missing key stands for an
      // empty list.
      if (activities.Count > 0)
      {
        data[StringTable.GetActivitiesKey()] = activities;
      }
      if (lectureTests.Count > 0)
      {
        data[StringTable.GetLectureTestsKey()] = lectureTests;
      }

      response[StringTable.GetSuccessKey()] = true;
      response[StringTable.GetString50()] = StringTable.GetString53();
      return response;
    }

    /// <summary>
    /// Gets the status of a device.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns>The response.</returns>
    public Dictionary<string, object> GetDeviceStatus(Dictionary<string, object> request)
    {
      // Data here holds the result payload instead of the server settings.
      Dictionary<string, object> response = new Dictionary<string, object>();
      string deviceCode = request[StringTable.GetDeviceCodeKey()].ToString();
      OperationResult result = ServiceLocator.GetApiService().CheckDevice(deviceCode);
      response[StringTable.GetSuccessKey()] = result.IsSuccess();
      response[StringTable.GetString50()] = result.GetMessage();
      response[StringTable.GetDataKey()] = result.GetPayload();
      return response;
    }

    /// <summary>
    /// Applies the examiner's updates.
    /// </summary>
    /// <param name="request">The request.</param>
    /// <returns>The response.</returns>
    public Dictionary<string, object> GetExaminerStatus(Dictionary<string, object> request)
    {
      Dictionary<string, object> response = new Dictionary<string, object>();
      // The whole request is passed to ApplyUpdates. Only the success flag and message are
      // returned, with no data entry.
      OperationResult result = LectureImporter.GetInstance().ApplyUpdates(request);
      response[StringTable.GetSuccessKey()] = result.IsSuccess();
      response[StringTable.GetString50()] = result.GetMessage();
      return response;
    }
  }
}
