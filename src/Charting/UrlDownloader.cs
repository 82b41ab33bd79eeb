using System;
using System.Windows.Forms;
using System.IO;

using Newtonsoft.Json;
using RestSharp;
using Ionic.Zip;
using Lib;
using Newtonsoft.Json.Serialization;
using SkiaSharp;
using System.IO.Compression;
using C = Charting.ControlFactory;
using NiceViews;

namespace Charting
{
    class UrlDownloader
    {
        private string url;
        private Action onInstalled;

        public UrlDownloader(string url, Action onInstalled)
        {
            this.url = url;
            this.onInstalled = onInstalled;
        }

        public bool IsPackageUrl()
        {
            if (!Common.IsUrl(this.url))
                return false;
            return (this.url.EndsWith(Support.StringTable.orq()));
        }

        public void DownloadPackage(string contentName)
        {
            string tempPath = Path.GetTempFileName();
            tempPath = Path.Combine(Path.GetDirectoryName(tempPath), Path.GetFileNameWithoutExtension(tempPath) + Support.StringTable.orq());

            String progressId = Svg.Elements.StatusPanel.GetInstance()
            .AddItem(
                Support.StringTable.ozp()
                + contentName
                + Support.StringTable.ozq(),
                TestCentre.Properties.Resources.downloading_updates,
                Lib.ItemAlignment.Center,
                null);

            Alerts.RestHelper.DownloadFile(this.url, tempPath, ((client, eventArgs) =>
            {
                long percentage = ((100 * (long)eventArgs.BytesReceived) / (long)eventArgs.TotalBytesToReceive);
                long bytesToReceive = (long)eventArgs.TotalBytesToReceive / 1000;

                Alerts.FlowItem item = Svg.Elements.StatusPanel.GetInstance().GetItem(progressId);
                item.Text(
                    string.Format(Support.StringTable.qku(), contentName, bytesToReceive)
                    + Support.StringTable.onb()
                    + percentage.ToString()
                    + Support.StringTable.qkv()
                );
                item.Draw();
            }), (args) =>
            {
                Svg.Elements.StatusPanel.GetInstance().RemoveItem(progressId);

                if (args.Error != null)
                {
                    ControlFactory.ShowMessageDialog(
                        Support.StringTable.qkw() + contentName + Support.StringTable.qkx(),
                        Support.StringTable.qky(),
                        Support.StringTable.GetString11(),
                        null,
                        null
                    );
                    return;
                }

                App.Services.ServiceLocator.GetApiService();
                this.InstallPackage(tempPath, contentName);
            });
        }

        private void InstallPackage(string zipPath, string contentCode)
        {
            String progressId = Svg.Elements.StatusPanel.GetInstance()
            .AddItem(
                Support.StringTable.ozr(),
                TestCentre.Properties.Resources.content,
                Lib.ItemAlignment.Center,
                null
            );

            Alerts.BackgroundRunner.RunInBackground(() =>
            {
                App.Services.ServiceLocator.GetApiService().ImportContent(zipPath, contentCode);
                File.Delete(zipPath);
            }, () =>
            {
                Svg.Elements.StatusPanel.GetInstance().RemoveItem(progressId);
                if (App.Services.ServiceLocator.GetApiService().ContainsEntry(contentCode))
                {
                    Svg.Elements.Notifier.ShowNotification(Support.StringTable.qkz(), Support.StringTable.qla() + contentCode, null);
                    onInstalled?.Invoke();
                }
                else C.ShowMessageDialog(Support.StringTable.qlb() + contentCode + Support.StringTable.qlc(), Support.StringTable.qld(), Support.StringTable.GetString11(), null, null);
            });
        }
    }
}
