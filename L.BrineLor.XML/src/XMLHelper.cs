/*
 * Converts objects to and from XML text or files with XmlSerializer. It picks the serializer from
 * the object's runtime type when writing and from the type argument when reading. Both readers
 * parse through an XmlReader configured by CreateSafeSettings, and string round trips use UTF-8 in
 * both directions. Null objects, missing files and empty strings give no output or default(T)
 * instead of an exception.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Xml;
using System.Text;


namespace L.BrineLor.XML
{
    /// <summary>
    /// XML序列化与反序列化工具类
    /// </summary>
    public class XMLHelper
    {
        /// <summary>
        /// XML序列化
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string Serialize(object obj)
        {
            string result = null;
            if (obj != null)
            {
                using (MemoryStream buffer = new MemoryStream())
                {
                    System.Type type = obj.GetType();
                    XmlSerializer serializer = new XmlSerializer(type);
                    serializer.Serialize(buffer, obj);
                    // GetBuffer exposes the whole internal array, which can be longer than the
                    // written data, so only the first Length bytes are decoded.
                    result = Encoding.UTF8.GetString(buffer.GetBuffer(), 0, (int)buffer.Length);
                }
            }
            return result;
        }
        public static void Serialize(string fileName, object obj)
        {
            // A null object returns before any directory or file is created.
            if (obj == null) return;
            string dirName = Path.GetDirectoryName(fileName);
            // A bare file name has an empty directory part, so the file goes to the current
            // directory and no directory is created.
            if (!string.IsNullOrEmpty(dirName))
            {
                DirectoryInfo dir = new DirectoryInfo(dirName);
                if (!dir.Exists)
                {
                    dir.Create();
                }
            }
            // FileMode.Create overwrites an existing file from the start.
            using (FileStream buffer = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            {
                System.Type type = obj.GetType();
                XmlSerializer serializer = new XmlSerializer(type);
                serializer.Serialize(buffer, obj);
            }
        }
        /// <summary>
        /// XML反序列化
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static T Deserialize<T>(string fileName)
        {
            T result = default(T);
            if (!File.Exists(fileName))
            {
                // A missing file is not an error: callers get default(T), which is null for
                // reference types.
                return result;
            }
            using (FileStream reader = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            using (XmlReader xmlReader = XmlReader.Create(reader, CreateSafeSettings()))
            {
                System.Type type = typeof(T);
                XmlSerializer serializer = new XmlSerializer(type);
                result = (T)serializer.Deserialize(xmlReader);
            }
            return result;
        }
        public static T DeserializeContent<T>(string xml)
        {
            T result = default(T);
            if (!string.IsNullOrEmpty(xml))
            {
                // Encoded as UTF-8 to mirror the decoding in the string overload of Serialize.
                using (MemoryStream reader = new MemoryStream(Encoding.UTF8.GetBytes(xml)))
                using (XmlReader xmlReader = XmlReader.Create(reader, CreateSafeSettings()))
                {
                    System.Type type = typeof(T);
                    XmlSerializer serializer = new XmlSerializer(type);
                    result = (T)serializer.Deserialize(xmlReader);
                }
            }
            return result;
        }
        private static XmlReaderSettings CreateSafeSettings()
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // A DOCTYPE in the input makes the reader throw XmlException instead of processing it.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            // With no resolver, external entities and other referenced resources are not fetched.
            settings.XmlResolver = null;
            return settings;
        }
    }
}
