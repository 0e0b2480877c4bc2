/*
 * Turns strings into DES-encrypted Base64 text and back, and hashes strings to Base64 MD5 digests.
 * Encode and Decode share the static key and IV fields, so Decode only recovers text that Encode
 * produced with the same values. Encode returns the exception message on failure, while Decode and
 * MD5Encryption return null.
 */
using System;
using System.Web;
using System.Security.Cryptography;
using System.IO;
namespace _IXVOBEX.App_Code
{
    //加密算法实体
    class EncodingHelper
    {
        /// <summary>
        /// Both methods pass the ASCII bytes of these strings to DES, which needs exactly 8 bytes
        /// each, and changing either value leaves earlier ciphertext undecodable.
        /// </summary>
        private static string Key_64 = "CHANGEME";
        private static string Iv_64 = "CHANGEIV";

        public static string Encode(string data)
        {
            string Key = Key_64;
            string Iv = Iv_64;
            try
            {
                byte[] keys = System.Text.Encoding.ASCII.GetBytes(Key);
                byte[] IVs = System.Text.Encoding.ASCII.GetBytes(Iv);
                DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
                int kk = descsp.KeySize;
                MemoryStream mstream = new MemoryStream();
                CryptoStream cstream = new CryptoStream(mstream, descsp.CreateEncryptor(keys, IVs), CryptoStreamMode.Write);
                StreamWriter sw = new StreamWriter(cstream);
                sw.Write(data);
                // The writer is flushed first so its buffered characters reach the CryptoStream,
                // and then FlushFinalBlock pads and writes the last 8-byte block.
                sw.Flush();
                cstream.FlushFinalBlock();
                sw.Flush();
                // GetBuffer can be longer than the written data, so the output is cut to Length;
                // for example, 5 bytes pad to 8, which gives 12 Base64 characters.
                return System.Convert.ToBase64String(mstream.GetBuffer(), 0, (int)mstream.Length);
            }
            catch (Exception er)
            {
                return er.Message;
            }
        }
        /// <summary>
        /// 字符串解密
        /// </summary>
        /// <param name="data">加密的字符串</param>
        /// <returns>返回解密后字符串，无法解密时返回null</returns>
        public static string Decode(string data)
        {
            string Key = Key_64;
            string Iv = Iv_64;
            try
            {
                byte[] keys = System.Text.Encoding.ASCII.GetBytes(Key);
                byte[] IVs = System.Text.Encoding.ASCII.GetBytes(Iv);
                // Null or invalid Base64 input throws here, and the catch below turns that into
                // null.
                byte[] dataByteArray = System.Convert.FromBase64String(data);
                DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
                MemoryStream stream = new MemoryStream(dataByteArray);
                CryptoStream cstream = new CryptoStream(stream, descsp.CreateDecryptor(keys, IVs), CryptoStreamMode.Read);
                StreamReader srd = new StreamReader(cstream);
                return srd.ReadToEnd();
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// MD5编码
        /// </summary>
        public static string MD5Encryption(string express)
        {
            try
            {
                MD5 m = new MD5CryptoServiceProvider();
                // ASCII encoding replaces each non-ASCII character with '?', so strings that
                // differ only in such characters give the same hash.
                byte[] ms = System.Text.Encoding.ASCII.GetBytes(express);
                byte[] sm = m.ComputeHash(ms);

                // The 16-byte digest becomes a 24-character Base64 string ending in "==".
                return System.Convert.ToBase64String(sm);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
