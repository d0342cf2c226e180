/*
 * Converts strings to and from Base64 text with Rijndael in ECB mode and PKCS7 padding, keyed by
 * the UTF-8 bytes of a static string held separately in each class. Text only round-trips while
 * both keyValue fields match; empty input is logged and returns an empty string.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;

namespace com.bribevex.SDK
{
    public class EncryptDecipherTool {
    }

    /// <summary>
    /// 加密
    /// </summary>
    public class EncryptDecipherTool_Encrypt
    {
        private static string keyValue="PLACEHOLDER_KEY_32_BYTES_0000000";
        public static string OnEncryption(string data)
        {
            string enStr = string.Empty;
            // A null data throws NullReferenceException here; only the empty string takes the
            // logging branch.
            if (data.Length != 0)
            {
                enStr = ConductEncryption(data, keyValue);
            }
            else
            {
                LogManager.Log("加密内容为空");
            }
            return enStr;
        }
        static string ConductEncryption(string _input, string _keyValue)
        {
            byte[] byKey = System.Text.Encoding.UTF8.GetBytes(_keyValue);
            RijndaelManaged rm=new RijndaelManaged();
            rm.Key = byKey;
            rm.Mode = System.Security.Cryptography.CipherMode.ECB;
            rm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            ICryptoTransform cTransform = rm.CreateEncryptor();
            byte[] toEncryptArray = System.Text.Encoding.UTF8.GetBytes(_input);
            // With the default 128-bit block, a 5-byte UTF-8 input pads to one 16-byte block,
            // which becomes 24 Base64 characters.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return System.Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }
    }


    /// <summary>
    /// 解密
    /// </summary>
    public class EncryptDecipherTool_Decrypt
    {
        private static string keyValue="PLACEHOLDER_KEY_32_BYTES_0000000";
        public static string OnDecrypt(string data)
        {
            string dtStr = string.Empty;
            if (data.Length!=0)
            {
                dtStr = ConductDecrypt(data, keyValue);
            }
            else
            {
                LogManager.Log("请输入需要解密的值");
            }
            return dtStr;
        }
        static string ConductDecrypt(string _valueDense, string _keyValue)
        {
            byte[] byKey = System.Text.Encoding.UTF8.GetBytes(_keyValue);
            RijndaelManaged rm = new RijndaelManaged();
            rm.Key = byKey;
            rm.Mode = System.Security.Cryptography.CipherMode.ECB;
            rm.Padding = System.Security.Cryptography.PaddingMode.PKCS7;
            ICryptoTransform cTransform = rm.CreateDecryptor();
            // Text that is not valid Base64 throws FormatException here, before any decryption.
            byte[] toEncryptArray = System.Convert.FromBase64String(_valueDense);
            // Key, mode and padding must match the encryptor; ciphertext made under another key
            // usually fails the PKCS7 padding check with a CryptographicException.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            return System.Text.Encoding.UTF8.GetString(resultArray);
        }
    }
}
