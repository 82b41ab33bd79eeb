/*
 * Three independent services live here. A slideshow viewer steps through image files with a track
 * bar and a play timer. A counter tallies how often each string appears in a list field across
 * JSON entries. An API request decrypts an optional AES payload, dispatches it by type to one of
 * four handlers, and returns the handler's result as JSON, encrypted again when the request was,
 * with a key derived only from the host id.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Linq;

using Newtonsoft.Json;
using Support;
using Alerts;
using Charting;
using App.Views;
using ControlFactory = Charting.ControlFactory;

namespace App.Services
{
	/// <summary>
	/// Wraps a Form it builds itself. Callers pass at least one path, since BuildViewer loads
	/// imagePaths[0], and then call ShowViewer.
	/// </summary>
	internal class ImageSlideshowForm
	{
		private Form viewer;
		private NiceViews.RoundButton playButton;
		private PictureBox pictureBox;
		private TrackBar trackBar;
		/// <summary>
		/// Zero-based index of the shown image. The track bar is one-based, so its value is always
		/// this index plus 1.
		/// </summary>
		private Int32 currentIndex;
		private Timer playTimer;
		private List<String> imagePaths = new List<String>();
		private String title = StringTable.GetString11();
		/// <summary>
		/// Milliseconds between slides during play.
		/// </summary>
		private Int32 playInterval = 300;

		public ImageSlideshowForm(List<String> imagePaths, String title)
		{
			this.imagePaths = imagePaths;
			this.title = title;
			BuildViewer();
		}

		private void BuildViewer()
		{
			// The form takes two thirds of the screen in each direction, but is never smaller than
			// 600 by 400.
			Int32 formWidth = Math.Max(600, ScreenMetrics.GetScreenWidth() * 2 / 3);
			Int32 formHeight = Math.Max(400, ScreenMetrics.GetScreenHeight() * 2 / 3);
			viewer = new Form()
			{
				Width = formWidth,
				Height = formHeight,
				MinimizeBox = false,
				MaximizeBox = false,
				FormBorderStyle = FormBorderStyle.FixedSingle,
				StartPosition = FormStartPosition.CenterScreen,
				Text = title,
				BackColor = ThemeColors.BaseAccent,
				Icon = AppConfig.GetLogoIcon()
			};
			Int32 panelHeight = 60;
			Int32 clientHeight = viewer.ClientSize.Height;
			// The picture fills the client area above a 60-pixel control panel.
			pictureBox = new PictureBox()
			{
				Width = viewer.ClientSize.Width,
				Height = clientHeight - panelHeight,
				SizeMode = PictureBoxSizeMode.Zoom
			};
			viewer.Controls.Add(pictureBox);
			Panel panel = new Panel()
			{
				BackColor = ThemeColors.BaseAccent,
				Width = viewer.ClientSize.Width,
				Height = panelHeight,
				Top = pictureBox.Bottom
			};
			viewer.Controls.Add(panel);
			playButton = ControlFactory.CreateRoundButton(StringTable.PlayText(), 120, 40, 0, 0, null, null);
			Int32 margin = 16;
			playButton.Left = margin;
			playButton.Top = (panelHeight - playButton.Height) / 2;
			panel.Controls.Add(playButton);
			// The range runs from 1 to Count, so each bar position maps to exactly one image.
			trackBar = new TrackBar()
			{
				Value = 1,
				Minimum = 1,
				Maximum = imagePaths.Count,
				Height = 30,
				Width = panel.Width - 2 * margin - playButton.Right,
				LargeChange = 2,
				SmallChange = 1
			};
			trackBar.Left = playButton.Right + margin;
			trackBar.Top = (panelHeight - trackBar.Height) / 2;
			panel.Controls.Add(trackBar);
			playTimer = new Timer() { Interval = playInterval };
			playTimer.Tick += PlayTimer_Tick;
			// The handlers are wired after Value is set in the initializer, so building the bar
			// does not trigger an image load; the first image is loaded directly below instead.
			trackBar.ValueChanged += TrackBar_ValueChanged;
			playButton.Click += PlayButton_Click;
			pictureBox.Image = CustomGraphics.ImageFromFile(imagePaths[0]);
			viewer.FormClosed += Viewer_FormClosed;
		}

		/// <summary>
		/// Every change of the bar, whether by the user or by PlayTimer_Tick, loads the image from
		/// disk and disposes the one it replaces.
		/// </summary>
		private void TrackBar_ValueChanged(Object sender, EventArgs e)
		{
			currentIndex = trackBar.Value - 1;
			Image image = CustomGraphics.ImageFromFile(imagePaths[currentIndex]);
			if (pictureBox.Image != null)
			{
				pictureBox.Image.Dispose();
			}
			pictureBox.Image = image;
		}

		/// <summary>
		/// Disables itself on entry so ticks never stack. It advances one image by moving the bar,
		/// which loads the image, and stops on the last one. For example, with 3 images, index 1
		/// moves to 2, the bar moves to 3, and play stops.
		/// </summary>
		private void PlayTimer_Tick(Object sender, EventArgs e)
		{
			playTimer.Enabled = false;
			currentIndex++;
			if (currentIndex >= imagePaths.Count) return;
			trackBar.Value = currentIndex + 1;
			if (currentIndex == imagePaths.Count - 1)
			{
				StopPlaying();
				return;
			}
			playTimer.Start();
		}

		/// <summary>
		/// Does nothing with one image or fewer. The button's current text decides between play and
		/// pause. Starting from the last image resets the index to 0, so the first tick moves to
		/// the second position.
		/// </summary>
		private void TogglePlay()
		{
			if (imagePaths.Count <= 1) return;
			if (playButton.Text.Equals(StringTable.PlayText(), StringComparison.OrdinalIgnoreCase))
			{
				if (currentIndex == imagePaths.Count - 1)
				{
					currentIndex = 0;
				}
				playButton.Text = StringTable.PauseText();
				playTimer.Start();
				return;
			}
			StopPlaying();
		}

		private void StopPlaying()
		{
			playTimer.Stop();
			playButton.Text = StringTable.PlayText();
		}

		public void ShowViewer(Form owner)
		{
			viewer.Show(owner);
		}

		private void PlayButton_Click(Object sender, EventArgs e)
		{
			TogglePlay();
		}

		/// <summary>
		/// Releases the play timer when the window closes.
		/// </summary>
		private void Viewer_FormClosed(Object sender, FormClosedEventArgs e)
		{
			playTimer.Dispose();
		}
	}
}

namespace App.Services
{
	// return json流
	internal class KeyFrequencyCounter
	{
		/// <summary>
		/// Number of entries in the last non-empty list that was loaded.
		/// </summary>
		private Int32 entryCount;
		public Int32 EntryCount()
		{
			return entryCount;
		}
		private Dictionary<String, Int32> frequencies = new Dictionary<String, Int32>();

		public KeyFrequencyCounter() { }
		public KeyFrequencyCounter(String candidateJson)
		{
			LoadEntries(candidateJson);
		}
		/// <summary>
		/// Parses a JSON array of objects and counts every string in each object's list under
		/// HashKey. For example, entries [a,b] and [a] give a=2 and b=1. An empty array returns
		/// before any state changes. Any exception is swallowed, so the counts stay as they were
		/// when it was thrown.
		/// </summary>
		public void LoadEntries(String candidateJson)
		{
			try
			{
				List<Dictionary<String, Object>> mandatoryCandidateField = JsonConvert.DeserializeObject<List<Dictionary<String, Object>>>(candidateJson);
				if (mandatoryCandidateField.Count == 0) return;
				entryCount = mandatoryCandidateField.Count;
				// A fresh map replaces earlier counts only once a non-empty list has been read.
				frequencies = new Dictionary<String, Int32>();
				foreach (var candidateCustomizedDatagridviewColumnMaps in mandatoryCandidateField)
				{
					foreach (var mandatoryCandidateFields in JsonListHelper.ParseList<String>(candidateCustomizedDatagridviewColumnMaps, CandidateInfoChineseX.HashKey))
					{
						if (!frequencies.ContainsKey(mandatoryCandidateFields))
						{
							frequencies[mandatoryCandidateFields] = 0;
						}
						frequencies[mandatoryCandidateFields] += 1;
					}
				}
			}
			catch { }
		}
		//以關鍵字
		public String JoinKeys(String split = ", ")
		{
			// With nothing loaded, returns the table string instead of joining the keys.
			if (entryCount == 0) return StringTable.GetString11();
			return String.Join(split, frequencies.Keys);
		}
		//以JSON
		public String SerializeFrequencies()
		{
			// Serialises the string-to-count map as a JSON object.
			return JsonConvert.SerializeObject(frequencies);
		}
	}
}

namespace App.Services
{
	internal class ApiRequest
	{
		private const String TestType = "test";
		private const String SettingsType = "settings";
		private const String RefreshType = "refresh";
		private const String LectureType = "lecture";
		/// <summary>
		/// When true, the incoming payload is decrypted and the outgoing JSON is encrypted, both
		/// with the key from DeriveKey.
		/// </summary>
		private Boolean encrypted;
		private String host = StringTable.GetString11();
		private String requestType = StringTable.GetString11();
		private String token = StringTable.GetString11();
		private Dictionary<String, Object> payloadData = new Dictionary<String, Object>();

		public ApiRequest(Boolean needEncryption, String hostId, String assetType, String userToken, String payload)
		{
			encrypted = needEncryption;
			host = hostId;
			requestType = assetType;
			token = userToken;
			// An incomplete request skips payload parsing and leaves payloadData empty; Execute
			// then returns its preset failure result.
			if (!IsValid()) return;

			if (!String.IsNullOrEmpty(payload))
			{
				try
				{
					// Decrypt and parse failures are swallowed, so a bad payload reaches the
					// handlers as an empty map.
					if (needEncryption) payload = CryptoHelper.DecryptAes(payload, DeriveKey());
					payloadData = JsonConvert.DeserializeObject<Dictionary<String, Object>>(payload);
				}
				catch { }
			}
		}

		public Boolean IsValid()
		{
			return !(String.IsNullOrEmpty(host) || String.IsNullOrEmpty(requestType) || String.IsNullOrEmpty(token));
		}

		public Dictionary<String, Object> Execute()
		{

			var result = new Dictionary<String, Object>();
			// The failure flag and the unknown-reason message are preset, so an invalid request or
			// an unmatched type returns them unchanged.
			result[AssetInfoChineseX.HashKeyAssetMessage] = false;
			result[StringTable.GetString50()] = ErrorMessageX.asc_UNKNOWN_REASON;
			if (!IsValid()) return result;
			try
			{
				// The device is built from the payload's test entry before the type is checked, so
				// an error there lands in the catch for every type.
				TestCentre.DeviceTable device = DeviceRepository.CreateDevice(JsonListHelper.GetValue<Dictionary<String, Object>>(payloadData, AssetInfoChineseX.AssetHashKeyTest));
				// Type matching is exact and case-sensitive. Each handler gets the device, the
				// token and the whole payload.
				if (requestType.Equals(TestType))
				{
					return new DeviceRequestHandler(device).Execute(token, payloadData);
				}
				if (requestType.Equals(SettingsType))
				{
					return new SettingsRequestHandler(device).Execute(token, payloadData);
				}
				if (requestType.Equals(RefreshType))
				{
					return new TestResultRequestHandler(device).Execute(token, payloadData);
				}
				if (requestType.Equals(LectureType))
				{
					return new LectureRequestHandler(device).Execute(token, payloadData);
				}
			}
			catch (Exception e)
			{
				// Appends the message, the inner message and the stack trace to the file at
				// PersonalFolder. The notification then shows only the messages, kept in tmp
				// before the stack trace was added.
				String logPath = AppConfig.PersonalFolder;
				String msg = e.Message;
				if (e.InnerException != null)
				{
					msg += StringTable.GetString79() + e.InnerException.Message;
				}
				String tmp = msg;
				msg += StringTable.GetString79() + e.StackTrace;
				File.AppendAllText(logPath, msg + StringTable.GetString79());
				result[StringTable.GetString50()] = StringTable.RequestErrorText();
				var data2 = new Dictionary<String, String>();
				data2[MessageBoxFormChineseX.asc_KEY_TYPE] = MessageBoxFormChineseX.asc_ERROR;
				PushNotification.ShowOther(MessageBoxFormChineseX.asc_ERROR_REASON, TemporaryX.asc_ASSET_UPDATE_ERROR + tmp, data2);
			}
			return result;
		}


		public String ToJson()
		{
			// Calls Execute, so each call runs the handler again.
			String resultJson = JsonConvert.SerializeObject(Execute());
			if (encrypted) resultJson = CryptoHelper.EncryptAes(resultJson, DeriveKey());
			return resultJson;
		}

		private String DeriveKey()
		{
			// The key is the first 32 characters of the hex SHA-1 of host, then the hex SHA-1 of
			// host, then host, concatenated. It therefore depends only on the host id.
			return CryptoHelper.Sha1Hex(host + CryptoHelper.Sha1Hex(host) + host).Substring(0, 32);
		}

	}


}
