/*
 * Holds HTTP helpers built on RestSharp and WebClient, together with an expandable section list
 * for WinForms. Plain requests pass through SendRequestWithParams or SendRequestWithBody into
 * ExecuteRequest, which runs the call through BackgroundRunner and passes the response to a
 * success or error callback. Uploads stream each file in 128 KB chunks, report progress and stop
 * when the caller sets IsCancelled on ResponseHandlers. A SectionGroup owns Sections, and each
 * Section owns a SectionHeader and SectionItems with back-references set during rendering. The
 * group tracks one active section and one active item, so opening or selecting one closes or
 * deselects the previous one. Render must run before Expand or Collapse, because those methods use
 * panels that BuildControls creates.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Drawing.Imaging;

using RestSharp;
using Newtonsoft.Json;
using System.Net;
using System.Web;

using System.ComponentModel;
using System.Threading;
using Newtonsoft.Json.Linq;
using NiceViews;
using Support;

namespace Alerts
{
    /// <summary>
    /// Names one file to upload: FilePath is read from disk, while Name and ContentType go to
    /// RestSharp's AddFile as the part's field name and content type.
    /// </summary>
    class UploadFile
    {
        public string FilePath { get { return filePath; } set { filePath = value; } }
        private string filePath = StringTable.GetString11();
        public string Name { get { return name; } set { name = value; } }
        private string name = StringTable.GetString11();
        public string ContentType { get { return contentType; } set { contentType = value; } }
        private string contentType = StringTable.GetString11();
    }
    /// <summary>
    /// Bundles the upload callbacks. IsCancelled is polled by the upload writer after every chunk,
    /// so setting it to true stops the transfer at the next chunk boundary.
    /// </summary>
    class ResponseHandlers
    {
        public Action<string> OnSuccess { get { return onSuccess; } set { onSuccess = value; } }
        private Action<string> onSuccess;
        public Action<string> OnError { get { return onError; } set { onError = value; } }
        private Action<string> onError;
        public Action<string, long, long> OnProgress { get { return onProgress; } set { onProgress = value; } }
        private Action<string, long, long> onProgress;
        public bool IsCancelled { get { return isCancelled; } set { isCancelled = value; } }
        private bool isCancelled;
    }
    class RestHelper
    {
        /// <summary>
        /// Verb names as strings; the send methods turn them into RestSharp's Method enum with
        /// Enum.Parse.
        /// </summary>
        public const string PostMethod = "POST";
        public const string GetMethod = "GET";

        /// <summary>
        /// Shortcut that sends with empty parameter and header dictionaries.
        /// </summary>
        public static void SendRequest(string method, string url, Action<string> SuccessCallback, Action<string> ErrorCallback)
        {
            SendRequestWithParams(method, url, new Dictionary<string, string>(), new Dictionary<string, string>(), SuccessCallback, ErrorCallback);
        }
        public static void SendRequestWithParams(string verb, string url, Dictionary<string, string> data, Dictionary<string, string> headers, Action<string> SuccessCallback, Action<string> ErrorCallback)
        {
            // This Enum.Parse call is case-sensitive, so the verb must match a Method member name
            // exactly: "POST" works, "post" throws ArgumentException.
            RestRequest request = new RestRequest((Method)Enum.Parse(typeof(Method), verb));
            request.AddHeader(StringTable.GetString44(), StringTable.GetString45());


            // Each dictionary entry becomes one RestSharp parameter on the request.
            foreach (string key in data.Keys)
            {
                request.AddParameter(key, data[key]);
            }
            ExecuteRequest(url, request, headers, SuccessCallback, ErrorCallback);
        }

        public static void SendRequestWithBody(string method, string url, string data, Dictionary<string, string> headers, Action<string> SuccessCallback, Action<string> ErrorCallback)
        {
            // Parsing here ignores case, so "post" and "POST" both work, unlike in
            // SendRequestWithParams.
            RestRequest request = new RestRequest((Method)Enum.Parse(typeof(Method), method, true));
            request.AddHeader(StringTable.GetString44(), StringTable.GetString241());

            // Sends the string unchanged as the raw request body.
            request.AddParameter(StringTable.GetString11(), data, RestSharp.ParameterType.RequestBody);
            ExecuteRequest(url, request, headers, SuccessCallback, ErrorCallback);
        }

        private static void ExecuteRequest(string url, RestRequest request, Dictionary<string, string> headers, Action<string> SuccessCallback, Action<string> ErrorCallback)
        {
            // Builds a new client for each request, with a timeout of 240000 ms, which is four
            // minutes.
            RestClient client = new RestClient(url);
            client.Timeout = 240000;
            // Caller headers are added after the content-type header set by each send method.
            foreach (string key in headers.Keys)
                request.AddHeader(key, headers[key]);

            // Execute runs through BackgroundRunner, and the lambda that follows receives its
            // response; the client is passed in as the argument to the first lambda.
            BackgroundRunner.RunInBackground<RestClient, IRestResponse>((restClient) => restClient.Execute(request), (response) =>
            {
                // The success path runs when the body is non-empty or there is no exception. A 404
                // reply that carries a body therefore reaches SuccessCallback. Only a failed call
                // with an empty body falls through, to ErrorMessage if present and otherwise
                // StatusDescription.
                if (!string.IsNullOrEmpty(response.Content) || response.ErrorException == null)
                {
                    if (SuccessCallback != null) SuccessCallback(response.Content);
                    return;
                }
                if (!string.IsNullOrEmpty(response.ErrorMessage))
                {
                    if (ErrorCallback != null) ErrorCallback(response.ErrorMessage);
                    return;
                }
                if (ErrorCallback != null) ErrorCallback(response.StatusDescription);
            }, client);
        }
        /// <summary>
        /// Starts an asynchronous download and returns the WebClient at once so the caller can hold
        /// it, for example to cancel. The completed handler disposes the client before
        /// CompleteCallback runs.
        /// </summary>
        public static WebClient DownloadFile(string url, string path, Action<WebClient, DownloadProgressChangedEventArgs> ReportCallback, Action<AsyncCompletedEventArgs> CompleteCallback)
        {
            WebClient wc = new WebClient();
            wc.DownloadProgressChanged += (s, f) =>
            {
                if (ReportCallback != null) ReportCallback(wc, f);
            }; wc.DownloadFileCompleted += (f, q) =>
            {
                wc.Dispose();
                if (CompleteCallback != null) CompleteCallback(q);
            }; wc.DownloadFileAsync(new Uri(url), path);
            return wc;
        }

        /// <summary>
        /// Single-file form, forwarded as a one-item list.
        /// </summary>
        public static async Task UploadFileAsync(string url, UploadFile uploadFile, Dictionary<string, object> parameters, Dictionary<string, string> headers, ResponseHandlers callbacks)
        {
            await UploadFilesAsync(url, new List<UploadFile>() { uploadFile }, parameters, headers, callbacks);
        }

        public static async Task UploadFilesAsync(string url, List<UploadFile> uploadFiles, Dictionary<string, object> parameters, Dictionary<string, string> headers, ResponseHandlers callbacks)
        {
            RestClient client = new RestClient(url);
            var request = new RestRequest(Method.POST);

            // The timeout is 36000000 ms, which is ten hours, so long uploads are not cut off
            // early.
            request.Timeout = 36000000;


            // Cancelled from inside the file writer when callbacks.IsCancelled is seen, which ends
            // ExecuteAsync.
            CancellationTokenSource cts = new CancellationTokenSource();
            // Parameters.
            foreach (string key in parameters.Keys)
            {
                request.AddParameter(key, parameters[key]);
            }

            // Headers.
            foreach (string key in headers.Keys)
                request.AddHeader(key, headers[key]);

            // Files.
            foreach (UploadFile file in uploadFiles)
            {
                // The length is read once, before sending; it bounds the writer loop and is passed
                // to AddFile as the part length.
                FileInfo info = new FileInfo(file.FilePath);
                long length = info.Length;

                // RestSharp calls this writer when it writes the request body, and the writer
                // copies the file into that body stream chunk by chunk.
                Action<Stream> writer = (stream) =>
                {
                    int bufferSize = 128 * 1024; // 128 KB
                    long sent = 0;
                    using (Stream input = File.OpenRead(file.FilePath))
                    {
                        while (sent < length)
                        {
                            // Shrinks the final chunk to the bytes left. For a 307200-byte file:
                            // 131072, then 131072, then 307200 - 262144 = 45056.
                            if ((length - sent) < bufferSize) bufferSize = (int)(length - sent);

                            byte[] buffer = new byte[bufferSize];
                            input.Read(buffer, 0, bufferSize);

                            stream.Write(buffer, 0, bufferSize);
                            sent += bufferSize;

                            // Reports the running total and the file size after every chunk, for
                            // example (name, 262144, 307200) after the second chunk.
                            if (callbacks.OnProgress != null) callbacks.OnProgress(file.Name, sent, length);


                            // Checked after each chunk is written, so at most one more chunk goes
                            // out once cancellation is requested.
                            if (callbacks.IsCancelled)
                            {
                                cts.Cancel();
                                return;
                            }
                        }
                    }
                };

                request.AddFile(file.Name, writer, file.FilePath, length, file.ContentType);
            }

            var res = await client.ExecuteAsync(request, cts.Token);

            // Handle result
            if (res.IsSuccessful){
                if (callbacks.OnSuccess != null) callbacks.OnSuccess(res.Content);
            }
            else
            {
                // When no exception is attached, for example after a non-success status, the error
                // text is the GetString11 value.
                string errorMessage = res.ErrorException != null ? res.ErrorException.Message : StringTable.GetString11();
                if (callbacks.OnError != null) callbacks.OnError(errorMessage);
            }
        }
        // Download Image from URL
        public static Stream OpenStream(string url)
        {
            // Returns the live response stream; the caller owns it and must dispose it to release
            // the connection.
            return WebRequest.Create(url).GetResponse().GetResponseStream();
        }
    }

    /// <summary>
    /// One collapsible block: a divider line, the header control and a panel of item controls,
    /// stacked top-down in a container. isExpanded records whether the items are shown.
    /// </summary>
    class Section
    {
        // Properties
        private FlowLayoutPanel container;
        private FlowLayoutPanel itemsPanel;
        private LineLabel line;
        private SectionHeader header;
        public SectionHeader Header { get { return header; } set { header = value; } }
        private List<SectionItem> items; 
        public List<SectionItem> Items { get { return items; } set { items = value; } }
        private bool isExpanded;
        public bool IsExpanded { get { return isExpanded; } }
        private Color lineColor;
        public Color LineColor { get { return lineColor; } set { lineColor = value; } }
        private int lineHeight = 1;
        public int LineHeight { get { return lineHeight; } set { lineHeight = value; } }
        private bool hasSelectedItem;
        public bool HasSelectedItem { get { return hasSelectedItem; } set { hasSelectedItem = value; } }
        private SectionGroup group;
        public SectionGroup Group { get { return group; } set { group = value; } }

		/// <summary>
		/// The constructors only store the header and items; controls are built later by Render.
		/// </summary>
		public Section(SectionHeader distributor)
        {
            header = distributor;
            items = new List<SectionItem>();
        }
        public Section(SectionHeader distributor, List<SectionItem> widgets)
        {
            header = distributor;
            items = widgets;
        }

        /// <summary>
        /// Sets the back-references and creates new panels and a new line on every call, so each
        /// Render discards the previous controls.
        /// </summary>
        private void BuildControls()
        {
            header.Section = this;
            foreach (SectionItem widget in items)
            {
                widget.Section = this;
            }
            // Neither panel wraps: Mono sizes an auto-sized top-down flow panel that may wrap as
            // one row, and the navigator then lays the sections out in columns.
            container = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0),
                Padding = new Padding(0)
            };
            itemsPanel = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.TopDown,
                WrapContents = false,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0),
                Padding = new Padding(0),
                Left = 0,
                Visible = true,
            };
            // Render later sets the width to the header's client width.
            line = new LineLabel()
            {
                LinePad = 0,
                LineColor = lineColor,
                Height = lineHeight,
                LineThickness = lineHeight,
                Margin = new Padding(0),
                Padding = new Padding(0),
                Top = 0,
                Left = 0,
                Width = 10
            };
            // Added first, so the line sits above the header in the top-down container.
            container.Controls.Add(line);
        }
        /// <summary>
        /// When the section is open, clearing the flag lets Expand get past its early return and
        /// rebuild the panel with the new item included.
        /// </summary>
        public void AddItem(SectionItem widget)
        {
            widget.Section = this;
            items.Add(widget);
            if (isExpanded)
            {
                isExpanded = false;
                Expand();
            }
        }
        public SectionItem GetItem(int index)
        {
            return items[index];
        }

        public int GetItemCount()
        {
            return items.Count;
        }

        /// <summary>
        /// Rebuilds the item panel from GetControl, which creates fresh controls each time, then
        /// tells the header the new state.
        /// </summary>
        public void Expand()
        {
            if (isExpanded) return;

            itemsPanel.Controls.Clear();

            itemsPanel.Visible = true;
            foreach (SectionItem widget in items)
            {
                itemsPanel.Controls.Add(widget.GetControl());
            }

            isExpanded = true;
            header.ApplyState(isExpanded);
        }

        /// <summary>
        /// Clears and hides the item controls; a later Expand builds them again.
        /// </summary>
        public void Collapse()
        {
            if (!isExpanded) return;

            itemsPanel.Controls.Clear();
            itemsPanel.Visible = false;

            isExpanded = false;
            header.ApplyState(isExpanded);
        }
        /// <summary>
        /// Builds the controls, adds the header, sizes the line to the header width and adds the
        /// item panel. If the section was open, it replays Expand so the new panel is filled.
        /// SectionGroup passes hasLine false for the first section only.
        /// </summary>
        public Control Render(bool hasLine = true)
        {
            BuildControls();
            Control distributorControl = header.GetControl();
            container.Controls.Add(distributorControl);
            line.Width = distributorControl.ClientSize.Width;
            line.Visible = hasLine;
            line.Invalidate();

            container.Controls.Add(itemsPanel);
            if (isExpanded)
            {
                isExpanded = false;
                Expand();
            }

            return container;
        }
        /// <summary>
        /// Also records the change on the group; Group must be set first, or the access throws
        /// NullReferenceException.
        /// </summary>
        public void Toggle()
        {
            if(isExpanded){
                Collapse();
                group.ActiveSection = null;
            }
            else{
                Expand();
                group.ActiveSection = this;
            }
        }
        /// <summary>
        /// The group's ActiveItem setter deselects any different, previously active item.
        /// </summary>
        public void SelectItem(SectionItem widget)
        {
            group.ActiveItem = widget;
            hasSelectedItem = true;
        }

        public int IndexOf(SectionItem widget) // Returns index of widget
        {
            return items.IndexOf(widget);
        }

        public int GetGroupIndex()
        {
            return group.IndexOf(this);
        }
    }

    /// <summary>
    /// Base for an entry inside a Section. Subclasses supply the control, the layout and the visual
    /// state; the heights are theirs to use in UpdateLayout.
    /// </summary>
    abstract class SectionItem
    {
        // Properties
        protected Control control;
        protected int expandedHeight = 250;
        /// <summary>
        /// Setting either height calls UpdateLayout at once.
        /// </summary>
        public int ExpandedHeight { get { return expandedHeight; } set { expandedHeight = value; UpdateLayout(); } }
        protected int collapsedHeight = 60;
        public int CollapsedHeight { get { return collapsedHeight; } set { collapsedHeight = value; UpdateLayout(); } }
        protected Section section;
        public Section Section { get { return section; } set { section = value; } }
        protected bool isSelected;
        /// <summary>
        /// The hooks run before isSelected is stored, so they still see the old value. Setting true
        /// twice runs OnSelect twice.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if(value) OnSelect();
                else OnDeselect();
                isSelected = value;
            }
        }


        protected EventHandler onSelected;
        
        public abstract Control CreateControl();

        /// <summary>
        /// Creates and stores a new control on every call; Expand calls this each time it opens.
        /// </summary>
        public Control GetControl()
        {
            control = CreateControl();
            return control;
        }

        public abstract void UpdateLayout();

        /// <summary>
        /// The order matters: state and layout come first, then section.SelectItem makes the group
        /// deselect the previous item, and only then is onSelected raised.
        /// </summary>
        public virtual void OnSelect()
        {
            ApplyState(true);
            UpdateLayout();
            section.SelectItem(this);
            if(onSelected != null) onSelected(this, null);
        }
        /// <summary>
        /// Clears the section's selection flag, but the group's ActiveItem is left pointing at this
        /// item.
        /// </summary>
        public virtual void OnDeselect()
        {
            ApplyState(false);
            UpdateLayout();
            section.HasSelectedItem = false;
        }
        public abstract void ApplyState(bool createImmediately);

        public int GetIndex() // Returns index of widget
        {
            return section.IndexOf(this);
        }
    }

    /// <summary>
    /// Base for a section's clickable title. Section fills in the back-reference during
    /// BuildControls, and Expand and Collapse call ApplyState with the new expanded state.
    /// </summary>
    abstract class SectionHeader
    {
        // Properties
        protected Control control;
        private Section section;
        public Section Section { get { return section; } set { section = value; } }
        protected bool isActive;
        public bool IsActive { get { return isActive; } }
        protected int expandedHeight = 250;
        public int ExpandedHeight { get { return expandedHeight; } set { expandedHeight = value; } }
        protected int collapsedHeight = 60;
        public int CollapsedHeight { get { return collapsedHeight; } set { collapsedHeight = value; } }

        public SectionHeader()
        {
        }

        public abstract Control CreateControl();

        public Control GetControl()
        {
            control = CreateControl();
            return control;
        }


        /// <summary>
        /// Subclasses can call this to open or close their section through Section.Toggle.
        /// </summary>
        protected virtual void OnOpen()
        {
            section.Toggle();
        }

        public abstract void UpdateLayout();

        public abstract void ApplyState(bool viewCreate);
    }

	/// <summary>
	/// Owns the sections and the one panel that shows them, and tracks the active section and
	/// active item.
	/// </summary>
	class SectionGroup
	{
        private FlowLayoutPanel panel;
		private List<Section> sections;
        public List<Section> Sections { get { return sections; } }
		private Section activeSection;
        public Section ActiveSection
        {
            get { return activeSection; }
            set
            {
                // Unless several may be open, a different new value collapses the current section.
                // When Toggle sets null after a collapse, null is not equal to the current
                // section, so Collapse runs again and returns early.
                if((!AllowMultipleOpen && activeSection != null) && !activeSection.Equals(value)) activeSection.Collapse(); // Close currenet Group
                activeSection = value;
            }
        }

        private SectionItem activeItem;
        public SectionItem ActiveItem
        {
            get { return activeItem; }
            set
            {
                // Setting IsSelected to false runs OnDeselect on the item being replaced.
                if(activeItem != null && !activeItem.Equals(value)) activeItem.IsSelected = false;
                activeItem = value;
            }
        }
        private bool allowMultipleOpen;
        public bool AllowMultipleOpen { get { return allowMultipleOpen; } set { allowMultipleOpen = value; } }

        public SectionGroup()
        {
            sections = new List<Section>();
            Initialize();
        }
        public SectionGroup(List<Section> groups)
        {
            sections = groups;
            Initialize();
        }

        /// <summary>
        /// Links every section back to this group, then creates the top-down panel.
        /// </summary>
        private void Initialize()
        {
            foreach (Section group in sections)
            {
                group.Group = this;
            }
            panel = new FlowLayoutPanel()
            {
                FlowDirection = FlowDirection.TopDown,
                AutoSize = true,
                AutoSizeMode = AutoSizeMode.GrowAndShrink,
                Margin = new Padding(0),
                Padding = new Padding(0)
            };
        }

        public void AddSection(Section group)
        {
            group.Group = this;
            sections.Add(group);
            Refresh();
        }
        /// <summary>
        /// Re-renders every section from scratch; count is 0 only for the first section, so it
        /// alone gets no divider line.
        /// </summary>
        public void Refresh()
        {
            panel.Controls.Clear();

            int count = 0;
            foreach (Section group in sections)
            {
                panel.Controls.Add(group.Render(count != 0));
                count++;
            }
        }

        public void Clear()
        {
            panel.Controls.Clear();
        }

        /// <summary>
        /// Refreshes on every call, so each call rebuilds all section controls.
        /// </summary>
        public Control GetPanel()
        {
            Refresh();
            return panel;
        }

        /// <summary>
        /// Returns -1 when no item is active; otherwise returns the item's position within its own
        /// section.
        /// </summary>
        public int GetActiveItemIndex() // Return current widget's groups index
        {
            if (activeItem == null) return -1;
            return activeItem.GetIndex();
        }

        /// <summary>
        /// Derives the section from the active item rather than ActiveSection, so it returns -1
        /// when no item is selected, even if a section is open.
        /// </summary>
        public int GetActiveSectionIndex() // Return current group's groups index
        {
            if (activeItem == null) return -1;
            Section group = activeItem.Section;
            return sections.IndexOf(group);
        }
        public int IndexOf(Section group) // Return groups index
        {
            return sections.IndexOf(group);
        }
	}
}
