/*
 * Takes a streamed update package and runs it through download, unzip and installer launch,
 * reporting each stage to subscribed observers. Download writes the stream to a random temp file,
 * then hands itself to a callback. By default that callback is ExtractFiles, whose own default is
 * LaunchInstaller, so one Download call runs the whole chain. Passing a callback replaces the next
 * stage. When a WPF application is running, a progress window subscribes itself at construction.
 */
using MiroZa.C2.Views;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace MiroZa.C2
{
    public class UpdateDownloader : IObservable<DownloadProgressUpdate>
    {
        private Random _rnd = new Random();
        private List<IObserver<DownloadProgressUpdate>> _observers = new List<IObserver<DownloadProgressUpdate>>();

        public UpdateResponse Response { get; private set; }

        const int BUFFER_SIZE = 4096;
        private CancellationTokenSource _cts;
        private volatile UpdaterView _updaterView;

        internal UpdateDownloader(UpdateResponse response)
        {
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(() =>
                {
                    Console.WriteLine("?");
                    this._updaterView = new UpdaterView();
                    Subscribe(_updaterView.DataContext as UpdaterViewModel);
                    _updaterView.Show();
                });
            else Console.WriteLine("no app!");

            // Fired before any path is set up; without an application no observer is registered
            // yet, so it reaches no one.
            FireProgressEvent("Initializing", 0);

            this.Response = response;
            this._cts = new CancellationTokenSource();
            this.AssemblyPath = Assembly.GetEntryAssembly().Location;
            Trace.WriteLine(this.AssemblyPath);
            // GetRandomFileName yields only a name; the file itself is created when the download
            // starts.
            this.DownloadPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // Retries until the random name is unused; Next(10000, 100000) gives five digits,
            // 10000 through 99999.
            do
            {
                this.ExtractPath = Path.Combine(Path.GetTempPath(), GetTempDirName());
            } while (Directory.Exists(ExtractPath));

            Directory.CreateDirectory(this.ExtractPath);
            // LaunchInstaller expects Installer.exe at the root of the extracted archive.
            this.InstallerExe = Path.Combine(ExtractPath, "Installer.exe");
        }

        private string GetTempDirName()
        {
            return $"tmp{_rnd.Next(10000, 100000)}\\";
        }

        public string AssemblyPath { get; set; }
        public string ExtractPath { get; set; }
        public string InstallerExe { get; set; }
        public string DownloadPath { get; set; }

        public void CancelDownload()
        {
            // Takes effect in DownloadFiles after the next read returns; extraction and launch are
            // not affected.
            _cts.Cancel();
        }

        private void FireProgressEvent(string message, long totalBytes)
        {
            Notify(new DownloadProgressUpdate() { Message = message, BytesDownload = totalBytes });
        }

        public Task Download(Action<UpdateDownloader> callback = null)
        {
            FireProgressEvent("Starting Download", 0);

            if (callback == null)
                callback = (UpdateDownloader d) => { d.ExtractFiles(); };

            return DownloadFiles(callback, _cts.Token);
        }

        private async Task DownloadFiles(Action<UpdateDownloader> callback, CancellationToken ct)
        {
            // Awaits the response body stream obtained by C2Client.Update.
            Stream stream = await Response.FileStream;
            FireProgressEvent("Downloading Files", 0);

            using (stream)
            using (FileStream fileStream = new FileStream(DownloadPath, FileMode.Create))
            {
                int totalBytes = 0;
                int bytes = 0;
                byte[] buffer = new byte[BUFFER_SIZE];
                // Reads in pieces of up to 4096 bytes, each firing an update with the running
                // total: 4096, 8192, then 10000 if the last read returns 1808.
                while ((bytes = stream.Read(buffer, 0, BUFFER_SIZE)) != 0)
                {
                    // Cancelling throws OperationCanceledException here, so the piece just read is
                    // not written and the callback never runs.
                    ct.ThrowIfCancellationRequested();

                    fileStream.Write(buffer, 0, bytes);
                    totalBytes += bytes;
                    FireProgressEvent("Downloading Files", totalBytes);
                }
            }

            // Runs only after both streams are closed, so the zip on disk is complete before
            // extraction.
            callback.Invoke(this);
        }

        public void ExtractFiles(Action<UpdateDownloader> callback = null)
        {
            if (callback == null)
                callback = (UpdateDownloader d) => { d.LaunchInstaller(); };

            FireProgressEvent("Downloading Finished. Extracting...", 0);
            // ExtractPath was created empty in the constructor, so the archive unpacks into a
            // fresh directory.
            ZipFile.ExtractToDirectory(DownloadPath, ExtractPath);
            callback.Invoke(this);
        }

        public void LaunchInstaller()
        {
            FireProgressEvent("Extraction Finished. Launching Installer...", 0);
            // The entry assembly's path goes to the installer as one quoted argument, so spaces in
            // it survive.
            Process.Start(InstallerExe, $"\"{AssemblyPath}\"");
        }


        public void Notify(DownloadProgressUpdate data)
        {
            // Calls each observer in turn on the calling thread, which during DownloadFiles may be
            // a pool thread after its await.
            _observers.ForEach(x => x.Update(data));
        }

        public void Subscribe(IObserver<DownloadProgressUpdate> observer)
        {
            // Duplicate subscriptions are ignored, so an observer gets each update once.
            if (!_observers.Contains(observer))
                _observers.Add(observer);
        }

        public void Unsubscribe(IObserver<DownloadProgressUpdate> observer)
        {
            if (_observers.Contains(observer))
                _observers.Remove(observer);
        }
    }

}
