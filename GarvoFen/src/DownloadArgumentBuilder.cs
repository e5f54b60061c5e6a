using System;
using System.IO;
using System.IO.Compression;
using System.Net;

namespace NC_UploadDownload
{
    /// <summary>
    /// Downloads a file into a folder under its own name and, when asked, extracts the zip.
    /// </summary>
    public class DownloadArgumentBuilder
    {
        public string DownloadWebSiteUrl = string.Empty;
        /// <summary>Empty: the user's Downloads folder.</summary>
        public string DownloadFileTargetPath = string.Empty;
        public bool DownloadFileUnzip;
        /// <summary>Relative to the target folder.</summary>
        public string DownloadFileZipPath = string.Empty;

        public void StartDownloadProcess()
        {
            string target = DownloadFileTargetPath;
            if (string.IsNullOrEmpty(target))
                target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
            Directory.CreateDirectory(target);
            string file = Path.Combine(target, Path.GetFileName(new Uri(DownloadWebSiteUrl).LocalPath));
            using (WebClient client = new WebClient())
            {
                client.DownloadFile(DownloadWebSiteUrl, file);
            }
            if (DownloadFileUnzip)
                ZipFile.ExtractToDirectory(file, Path.Combine(target, DownloadFileZipPath ?? string.Empty));
        }
    }
}
