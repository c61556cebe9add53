/*
 * Packs two folders into one package file, then reads files back both directly from the package
 * and over HTTP through WebServer. Packing runs through events: the tests wait on PackageComplete
 * or count PackageError, and they only read the package once completion has been signalled.
 * Further cases cover folders that are empty or missing, a second packing run after the first
 * finished, and a DESC string round trip.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using L.BrineLor.FilePackage;
using Xunit;

namespace L.BrineLor.Tests
{
    public class FilePackageTests
    {
        [Fact]
        public void PackedFilesAreReadBackAndServed()
        {
            // A fresh GUID folder under the temp path keeps runs from sharing files.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string html = Path.Combine(root, "Html"), images = Path.Combine(root, "Images");
            Directory.CreateDirectory(Path.Combine(html, "Sub"));
            // A folder name with a space later checks both the package lookup and the URL decoding
            // of %20.
            Directory.CreateDirectory(Path.Combine(html, "My Pages"));
            Directory.CreateDirectory(images);
            byte[] page = Encoding.UTF8.GetBytes("<html><body>开奖</body></html>");
            byte[] gif = { 0x47, 0x49, 0x46, 0x38, 0x39, 0x61, 1, 0, 1, 0 };
            File.WriteAllBytes(Path.Combine(html, "Sub", "frmMain.html"), page);
            File.WriteAllBytes(Path.Combine(html, "My Pages", "list.html"), page);
            File.WriteAllBytes(Path.Combine(images, "Blank.gif"), gif);
            string package = Path.Combine(root, "L.BrineLor.Resources.dll");

            // FilesPathList takes several source folders, and each folder's own name (Html,
            // Images) becomes the first segment of its files' keys.
            FilePackage.FilePackage packer = new FilePackage.FilePackage { FilesPathList = new[] { html, images }, SaveFilePath = package };
            ManualResetEvent done = new ManualResetEvent(false);
            packer.PackageComplete += (count, length) => done.Set();
            packer.StartList();
            // The package is only read after PackageComplete has fired. The test fails if that
            // takes more than ten seconds.
            Assert.True(done.WaitOne(10000));

            byte[] stored = File.ReadAllBytes(package);
            // The page's UTF-8 text must not appear anywhere in the package bytes, so file
            // contents are not stored as they were read.
            Assert.Equal(-1, Encoding.UTF8.GetString(stored).IndexOf("开奖"));
            Assert.Equal(page, ReadFile.Read("Html/Sub/frmMain.html", package));
            // A backslash and lower-case letters still find Images/Blank.gif, so Read matches keys
            // regardless of separator and case.
            Assert.Equal(gif, ReadFile.Read("images\\blank.gif", package));
            Assert.Equal(page, ReadFile.Read("Html/My Pages/list.html", package));
            // A key with no packed file gives null rather than an exception.
            Assert.Null(ReadFile.Read("Html/none.html", package));

            WebServer server = new WebServer(package);
            Assert.True(server.Start());
            try
            {
                using (WebClient client = new WebClient())
                {
                    string url = "http://127.0.0.1:" + server.Port + "/";
                    Assert.Equal(page, client.DownloadData(url + "Html/Sub/frmMain.html"));
                    // The query string is dropped before lookup, so ?v=1 still serves the same
                    // page.
                    Assert.Equal(page, client.DownloadData(url + "Html/Sub/frmMain.html?v=1"));
                    Assert.Equal(page, client.DownloadData(url + "Html/My%20Pages/list.html"));
                    // The extension decides the Content-Type header: .gif is served as image/gif.
                    Assert.Equal("image/gif", (client.DownloadData(url + "Images/Blank.gif") != null ? client.ResponseHeaders["Content-Type"] : null));
                    // An unknown path answers 404, which WebClient raises as a WebException
                    // carrying the response.
                    WebException missing = Assert.Throws<WebException>(() => client.DownloadData(url + "Html/none.html"));
                    Assert.Equal(HttpStatusCode.NotFound, ((HttpWebResponse)missing.Response).StatusCode);
                }
            }
            finally
            {
                // The server is stopped in finally, so a failed assertion does not leave the port
                // held.
                server.Stop();
            }
        }

        [Fact]
        public void StartWithoutAFolderReportsOneErrorAndPacksNothing()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string package = Path.Combine(root + "-out", "L.BrineLor.Resources.dll");
            Directory.CreateDirectory(root + "-out");
            // An empty folder makes Start raise PackageError at once. The count is checked
            // straight after the call without waiting.
            FilePackage.FilePackage packer = new FilePackage.FilePackage("", package);
            int errors = 0;
            ManualResetEvent third = new ManualResetEvent(false);
            packer.PackageError += e => { if (Interlocked.Increment(ref errors) > 2) third.Set(); };

            packer.Start();
            Assert.Equal(1, errors);
            // root itself is never created, so this folder does not exist and gives the second
            // error.
            packer.FilesPath = Path.Combine(root, "missing");
            packer.Start();
            // A one-second wait shows that no third error arrives, and the package file is never
            // written.
            Assert.False(third.WaitOne(1000));
            Assert.Equal(2, errors);
            Assert.False(File.Exists(package));
        }

        [Fact]
        public void StartPacksAgainAfterARunFinished()
        {
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(root, "Html"));
            byte[] page = Encoding.UTF8.GetBytes("<html>开奖</html>");
            File.WriteAllBytes(Path.Combine(root, "Html", "frmMain.html"), page);
            string package = root + ".dll";

            FilePackage.FilePackage packer = new FilePackage.FilePackage(root, package);
            // AutoResetEvent clears itself after each wait, so the second WaitOne needs a fresh
            // signal from the second run.
            AutoResetEvent done = new AutoResetEvent(false);
            string error = null;
            packer.PackageComplete += (count, length) => done.Set();
            packer.PackageError += e => { error = e; done.Set(); };
            packer.Start();
            Assert.True(done.WaitOne(10000));
            // Deleting the package makes the final Read prove that the second Start wrote it
            // again.
            File.Delete(package);
            packer.Start();
            Assert.True(done.WaitOne(10000));
            Assert.Null(error);
            Assert.Equal(page, ReadFile.Read("Html/frmMain.html", package));
        }

        [Fact]
        public void DescStringRoundTrips()
        {
            string secret = DESC.Encrypt("密码123");
            // The ciphertext is upper-case hexadecimal only, and Decrypt restores the Chinese and
            // digit text unchanged.
            Assert.Matches("^[0-9A-F]+$", secret);
            Assert.Equal("密码123", DESC.Decrypt(secret));
        }
    }
}
