/*
 * Reads files back out of a package built by FilePackage. The tail is decoded first: the last 4
 * bytes give the length of the encrypted index stored just before them, and that index is
 * decrypted and loaded into an XmlDocument, cached until Dispose or a new path. A lookup turns the
 * requested path into an XPath over the index, takes the Index and Length attributes, and reads
 * those bytes from the open stream, decrypting text types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace L.BrineLor.FilePackage
{
    public class ReadFile : IDisposable
    {
        FileStream _FileStream = null;
        XmlDocument _XmlDocument = null;

        /// <summary>
        /// Setting a non-null path disposes any previous package and opens the new file at once, so
        /// a missing file throws here; null is ignored.
        /// </summary>
        public string PackgePath { get { return _PackgePath; } set { if (value != null) { Dispose(); _PackgePath = value; _FileStream = new FileStream(value, FileMode.Open, FileAccess.Read, FileShare.Read); } } }
        string _PackgePath = null;

        public string XML { get; private set; }

        public ReadFile() { }

        public ReadFile(string packgePath)
        {
            PackgePath = packgePath;
        }

        public XmlDocument XmlDocument { get { return LoadXML(); } }

        public XmlDocument LoadXML()
        {
            if (_XmlDocument == null)
            {
                _XmlDocument = new XmlDocument();

                byte[] bytesLenBuffer = new byte[4];

                // Example: in a 10,000-byte package whose last four bytes hold 1000, the encrypted
                // index is read from offset 8,996.
                _FileStream.Seek(_FileStream.Length - bytesLenBuffer.Length, SeekOrigin.Begin);
                _FileStream.Read(bytesLenBuffer, 0, bytesLenBuffer.Length);
                int bytesLen = BitConverter.ToInt32(bytesLenBuffer, 0);

                _FileStream.Seek(_FileStream.Length - bytesLen - bytesLenBuffer.Length, SeekOrigin.Begin);
                bytesLenBuffer = new byte[bytesLen];

                _FileStream.Read(bytesLenBuffer, 0, bytesLenBuffer.Length);
                bytesLenBuffer = DESC.DecryptBuffer(bytesLenBuffer);
                // XML keeps the decrypted index as text for ReadXml.
                XML = Encoding.UTF8.GetString(bytesLenBuffer);

                MemoryStream ms = new MemoryStream(bytesLenBuffer);
                _XmlDocument.Load(ms);

                ms.Close();
                ms.Dispose();
                ms = null;
            }
            return _XmlDocument;
        }

        public static string ReadXml(string packgePath)
        {
            ReadFile rf = new ReadFile();
            try
            {
                rf.LoadXML(packgePath);
                return rf.XML;
            }
            finally
            {
                rf.Dispose();
            }
        }

        public XmlDocument LoadXML(string packgePath)
        {
            PackgePath = packgePath;
            return LoadXML();
        }

        public byte[] Read(string filePath)
        {
            byte[] fileBuffer = null;
            try
            {
                // Normalised the way names were stored when packing: lowercase, '/' separators,
                // '&' as '-', and no leading slash.
                filePath = filePath.Trim().Replace("\\", "/").Replace("&", "-").TrimStart('/').ToLower();

                // Example: "css/Site.css" becomes BaseDirectory/css/File[@Name='site.css'], while
                // a bare "index.html" becomes BaseDirectory/File[@Name='index.html'].
                int lastIndex = filePath.LastIndexOf("/");
                string fileExt = Path.GetExtension(filePath);
                if (lastIndex > -1)
                {
                    // 文件夹的节点名按打包时的 XmlConvert.EncodeLocalName 编码
                    filePath = "BaseDirectory/" + string.Join("/", filePath.Substring(0, lastIndex).Split('/').Select(XmlConvert.EncodeLocalName)) + "/File[@Name='" + filePath.Substring(lastIndex + 1) + "']";
                }
                else
                {
                    filePath = "BaseDirectory/File[@Name='" + filePath + "']";
                }

                XmlNodeList xmlNodeList = this.XmlDocument.SelectNodes(filePath);
                if (xmlNodeList != null && xmlNodeList.Count > 0)
                {
                    // Only the first matching entry is used.
                    int index = Convert.ToInt32(xmlNodeList[0].Attributes["Index"].Value);
                    int length = Convert.ToInt32(xmlNodeList[0].Attributes["Length"].Value);
                    fileBuffer = new byte[length];
                    _FileStream.Seek(index, SeekOrigin.Begin);
                    _FileStream.Read(fileBuffer, 0, length);
                    switch (fileExt)
                    {
                        case ".htm":
                        case ".html":
                        case ".css":
                        case ".js":
                        case ".txt":
                            fileBuffer = DESC.DecryptBuffer(fileBuffer);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Returns null when no entry matches or when any step throws.
                fileBuffer = null;
            }
            return fileBuffer;
        }

        public static byte[] Read(string filePath, string packgePath)
        {
            // Opens and closes the package on every call.
            ReadFile rf = new ReadFile(packgePath);
            byte[] buffer = rf.Read(filePath);
            rf.Dispose();
            rf = null;
            return buffer;
        }

        public void Dispose()
        {
            XML = null;
            _PackgePath = null;
            _XmlDocument = null;

            if (_FileStream != null)
            {
                _FileStream.Close();
                _FileStream.Dispose();
                _FileStream = null;
            }
        }
    }
}
