/*
 * Symmetric DES helpers shared by the packager and the reader. One constant serves as both key and
 * IV, so output is deterministic and whatever one method encrypts, its counterpart decrypts.
 * Encrypt and Decrypt carry GB2312 text through an uppercase hex string. EncryptBuffer and
 * DecryptBuffer work on raw bytes, which is how packaged text files and the package index are
 * stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace L.BrineLor.FilePackage
{
    public class DESC
    {
        /// <summary>
        /// DES takes an 8-byte key and an 8-byte IV, so this must stay exactly eight ASCII
        /// characters; changing it makes every package written earlier unreadable.
        /// </summary>
        public const string KEY = "CHANGEME";

        public static string Encrypt(string str)
        {
            DESCryptoServiceProvider desc = new DESCryptoServiceProvider();
            desc.Key = Encoding.ASCII.GetBytes(KEY);
            desc.IV = Encoding.ASCII.GetBytes(KEY);
            byte[] bytes = Encoding.GetEncoding("GB2312").GetBytes(str);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, desc.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(bytes, 0, bytes.Length);
            // FlushFinalBlock adds PKCS7 padding, so output is rounded up to the next multiple of
            // 8 bytes: 5 input bytes give 8, and 8 give 16.
            cs.FlushFinalBlock();

            StringBuilder sb = new StringBuilder();
            byte[] resBytes = ms.ToArray();//加密后的值
            foreach (byte b in resBytes)
            {
                // Two uppercase hex digits per byte, so the string is twice the ciphertext length;
                // for example, byte 0x0A becomes "0A".
                sb.AppendFormat("{0:X2}", b);
            }
            ms.Close();
            return sb.ToString();
        }

        public static byte[] EncryptBuffer(byte[] bytes)
        {
            DESCryptoServiceProvider desc = new DESCryptoServiceProvider();
            desc.Key = Encoding.ASCII.GetBytes(KEY);
            desc.IV = Encoding.ASCII.GetBytes(KEY);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, desc.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(bytes, 0, bytes.Length);
            cs.FlushFinalBlock();
            ms.Close();
            // ToArray still returns the contents after a MemoryStream has been closed.
            return ms.ToArray();//加密后的byte[]值
        }

        /// <summary>
        /// 解密方法
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Decrypt(string str)
        {
            DESCryptoServiceProvider desc = new DESCryptoServiceProvider();
            desc.Key = Encoding.ASCII.GetBytes(KEY);
            desc.IV = Encoding.ASCII.GetBytes(KEY);
            // Hex is read in pairs; an odd trailing character is dropped by the integer division.
            byte[] bytes = new byte[str.Length / 2];
            int x, i;
            for (x = 0; x < str.Length / 2; x++)
            {
                i = (Convert.ToInt32(str.Substring(x * 2, 2), 16));
                bytes[x] = (byte)i;
            }

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, desc.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(bytes, 0, bytes.Length);
            cs.FlushFinalBlock();
            ms.Close();
            return Encoding.GetEncoding("GB2312").GetString(ms.ToArray());
        }

        public static byte[] DecryptBuffer(byte[] bytes)
        {
            DESCryptoServiceProvider desc = new DESCryptoServiceProvider();
            desc.Key = Encoding.ASCII.GetBytes(KEY);
            desc.IV = Encoding.ASCII.GetBytes(KEY);

            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, desc.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(bytes, 0, bytes.Length);
            cs.FlushFinalBlock();
            ms.Close();
            return ms.ToArray();
        }
    }
}
