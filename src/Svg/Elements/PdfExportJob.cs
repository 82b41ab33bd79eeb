/*
 * Converts a series of pages to PDF files with a headless browser driven by PuppeteerSharp and
 * shows progress in a status panel item. RunExportAsync adds the status item, downloads a browser
 * into AppConfig.DataRoot if none is installed, and then starts ExportPagesAsync. Each
 * ExportPagesAsync call asks pageProvider for the source and output of currentPage, advances the
 * counter, refreshes the progress text, converts that one page and calls itself again. Pages
 * therefore run one after another until currentPage reaches pageCount, at which point the status
 * item is removed and onCompleted runs. A failed download or page conversion removes the item and
 * shows a message instead.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

using App.Services;
using Charting;

namespace Svg.Elements
{
    internal partial class PdfExportJob
    {
        private int pageCount;
        /// <summary>
        /// Called with zero-based indexes from 0 to pageCount - 1. The dictionary it returns must
        /// hold both the source key and the output key, or the lookup in ExportPagesAsync throws.
        /// </summary>
        private Func<int, System.Collections.Generic.
            Dictionary<string, string>> pageProvider;
        private string destinationFile;
        private Action onCompleted;

        /// <summary>
        /// Holds the key returned by AddItem. ExportPagesAsync adds its own item only when this is
        /// null or empty, which lets it run without RunExportAsync.
        /// </summary>
        private string statusItemKey =
            Support.StringTable.GetString11();
        private string title =
            Support.StringTable.GetPdfExportTitle();

        /// <summary>
        /// Counts the pages already started. It begins at 0 and is both the next index passed to
        /// pageProvider and the number shown in the progress text.
        /// </summary>
        private int currentPage;
        private int spareCount;
        private ImageTextHoverButton progressDialog;

        public PdfExportJob(int count, Func<int,
            System.Collections.Generic.Dictionary<string, string>> func,
            string destFile, Action doThis = null)
        {
            pageCount = count;
            pageProvider = func;
            destinationFile = destFile;
            onCompleted = doThis;
        }

        public async Task RunExportAsync()
        {
            // The item is added before anything else so that progressDialog exists for the
            // download text and for later progress updates.
            statusItemKey = StatusPanel.GetInstance().AddItem(title,
                TestCentre.Properties.Resources.pdf_export,
                Lib.ItemAlignment.Center);
            progressDialog = (StatusPanel.GetInstance().GetItem(statusItemKey) as ImageTextHoverButton);

            bool isTaskDone;
            if (IsBrowserInstalled())
            {
                ExportPagesAsync();
            }
            else
            {
                progressDialog.Text = Support.StringTable.GetDownloadingBrowserText();
                progressDialog.Draw();
                isTaskDone = await DownloadBrowserAsync();

                if (isTaskDone)
                {
                    ExportPagesAsync();
                }
                else
                {
                    RemoveStatusItem();
                    ControlFactory.ShowMessageDialog(Support.StringTable.GetBrowserDownloadFailedMessage(), title, Support.StringTable.GetString11());
                }
            }         
        }

        private void RemoveStatusItem()
        {
            StatusPanel.GetInstance().RemoveItem(statusItemKey);
        }

        public async Task ExportPagesAsync()
        {
            if (string.IsNullOrEmpty(statusItemKey))
            {
                statusItemKey = StatusPanel.GetInstance().AddItem(Support.StringTable.GetPdfExportLabel(),
                    TestCentre.Properties.Resources.pdf_export,
                    Lib.ItemAlignment.Center);
                progressDialog = (StatusPanel.GetInstance().GetItem(statusItemKey) as ImageTextHoverButton);
            }

            // This is the stopping condition. With pageCount 3, the calls at 0, 1 and 2 each
            // convert a page, and the fourth call sees 3 == 3 and finishes; with pageCount 0 the
            // first call finishes at once.
            if (currentPage == pageCount)
            {
                RemoveStatusItem();
                onCompleted?.Invoke();
                return;
            }

            System.Collections.Generic.Dictionary<string, string> kvs =
                pageProvider(currentPage);
            string fileToConvert = kvs[Support.StringTable.GetSourceFileKey()],
                outputFile = kvs[Support.StringTable.GetOutputFileKey()];

            // Incrementing before the update makes the text show a one-based page number, for
            // example 1 of 3 while page 0 converts. The failure message uses the same number.
            currentPage++;
            // Control.Invoke runs the update on the thread that owns the control and waits for it
            // to finish.
            progressDialog.GetControl().Invoke(new Action(() =>
            {
                UpdateProgress();
            }));

            bool isTaskDone = await ExportPdfAsync(fileToConvert, outputFile);

            if (isTaskDone)
            {
                // The next call handles the following page, and the chain ends at the currentPage
                // == pageCount check.
                ExportPagesAsync();
            }
            else
            {
                RemoveStatusItem();
                ControlFactory.ShowMessageDialog(string.Format(Support.StringTable.GetPageExportFailedFormat(), currentPage), title, Support.StringTable.GetString11());
            }
        }

        /// <summary>
        /// Looks for a browser under AppConfig.DataRoot, the same path the download and export use,
        /// so all three work with the same installation.
        /// </summary>
        public static bool IsBrowserInstalled()
        {
            PuppeteerSharp.BrowserFetcher browserFetcher
                = new PuppeteerSharp.BrowserFetcher(
                    new PuppeteerSharp.BrowserFetcherOptions
                { Path = AppConfig.DataRoot });

            browserFetcher.GetInstalledBrowsers();
            return browserFetcher.GetInstalledBrowsers().Count() > 0;
        }

        public static async Task<bool> DownloadBrowserAsync()
        {
            try
            {
                var browserFetcher =
                    new PuppeteerSharp.BrowserFetcher(
                        new PuppeteerSharp.BrowserFetcherOptions
                    { Path = AppConfig.DataRoot });

                // A non-null download result counts as success, and any exception counts as
                // failure.
                return await browserFetcher.DownloadAsync() != null;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static async Task<bool> ExportPdfAsync(string htmlFilePath,
            string pdfFilePath)
        {
            try
            {
                var browserFetcher =
                    new PuppeteerSharp.BrowserFetcher(
                        new PuppeteerSharp.BrowserFetcherOptions
                        { Path = AppConfig.DataRoot });

                // The first installed browser is used. If none is installed, ElementAt(0) throws
                // and the method returns false.
                var installed = browserFetcher.GetInstalledBrowsers();

                PuppeteerSharp.LaunchOptions launchOptions =
                    new PuppeteerSharp.LaunchOptions
                    {
                        Headless = true,
                        ExecutablePath = installed.ElementAt(0).GetExecutablePath()
                    };

                var browser =
                    await PuppeteerSharp.Puppeteer.LaunchAsync(launchOptions);

                var page = await browser.NewPageAsync();

                using (page)
                {
                    // SetContentAsync loads the passed string as the page's HTML.
                    await page.SetContentAsync(htmlFilePath);
                    // Prints A4 pages with background colours and images included.
                    await page.PdfAsync(pdfFilePath,
                        new PuppeteerSharp.PdfOptions
                        {
                            Format = PuppeteerSharp.Media.PaperFormat.A4,
                            PrintBackground = true,
                        });
                    // The browser is closed after the PDF is written and before the using block
                    // disposes the page.
                    await browser.CloseAsync();
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void UpdateProgress()
        {
            // The arguments are the one-based number of the page being converted and the total
            // page count.
            progressDialog.Text = string.Format(Support.StringTable.GetExportProgressFormat(), currentPage, pageCount);
            progressDialog.Draw();
        }
    }
}
