/*
 * Progress message for the update download; BytesDownload is the running total (0 in non-download
 * stages), and UpdateAt is the local time of creation.
 */
using System;

namespace MiroZa.C2
{
    public class DownloadProgressUpdate
    {
        public string Message { get; set; }
        public long BytesDownload { get; set; }
        public DateTime UpdateAt { get; private set; }

        public DownloadProgressUpdate()
        {
            UpdateAt = DateTime.Now;
        }
    }
}
