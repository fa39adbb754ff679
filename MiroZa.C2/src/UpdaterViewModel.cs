/*
 * Bindable download progress: Update copies Message and BytesDownload from a
 * DownloadProgressUpdate, then raises one PropertyChanged with a null name, which tells bindings
 * that every property changed.
 */
using System.ComponentModel;

namespace MiroZa.C2
{
    public class UpdaterViewModel : IObserver<DownloadProgressUpdate>, INotifyPropertyChanged
    {
        public string Message { get; private set; }
        public long BytesDownload { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        public void Update(DownloadProgressUpdate data)
        {
            Message = data.Message;
            BytesDownload = data.BytesDownload;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
        }
    }
}
