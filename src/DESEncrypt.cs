/*
 * Encrypts and decrypts strings with DES in CBC mode with PKCS7 padding. The 8-byte key and IV
 * come from the values saved under ConfgName.DESKEY and DESIV, and the class defaults are used
 * when either is empty. Encrypt_ turns UTF-8 text into ciphertext, Base64-encodes it, then
 * URL-encodes it through UrlEncode, which relies on IsUrlSafeChar and IntToHex. Decrypt_ calls
 * FromBase64String on its input directly, so a string produced by Encrypt_ has to be URL-decoded
 * before it is passed back.
 */
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public class DESEncrypt
{
    /// <summary>
    /// Fallback key and IV, used when nothing is saved under DESKEY or DESIV. DES accepts only
    /// 8-byte keys, so any replacement must be exactly 8 ASCII characters.
    /// </summary>
    private static string Keys = "CHANGEME";
    private static string ivs = "CHANGEIV";

    /// <summary>
    /// DES 解密字符串
    /// </summary>
    /// <param name="data">待解密字符串</param>
    /// <param name="key">密钥,要求为8位</param>
    /// <param name="iv">密钥,要求为8位,和Encrypt中的key、iv一致才能正常解密</param>
    /// <returns>返回解密后的字符串</returns>
    public static string Decrypt_(string data, string key = null, string iv = null)
    {
        // The key and iv parameters are reassigned here, so values passed by callers are replaced
        // by the saved values or the defaults.
        key = GameFrameWork.UserFileData.GetInstance().GetStringForKey(ConfgName.DESKEY);
        iv = GameFrameWork.UserFileData.GetInstance().GetStringForKey(ConfgName.DESIV);
        if (string.IsNullOrEmpty(key))
        {
            key = Keys;
        }

        if (string.IsNullOrEmpty(iv))
        {
            iv = ivs;
        }

        // The key is turned into bytes with ASCII here and with UTF-8 in Encrypt_. Both give the
        // same bytes only while the key and IV are plain ASCII.
        byte[] btKey = Encoding.ASCII.GetBytes(key);
        byte[] btIV = Encoding.ASCII.GetBytes(iv);
        Debug.Log(data);
        // The input must be valid Base64, otherwise FormatException is thrown. A URL-encoded value
        // containing "%2B" or "%3D" is rejected.
        byte[] byEnc = System.Convert.FromBase64String(data);

        using DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        using System.IO.StreamReader reader = new System.IO.StreamReader(new CryptoStream(new System.IO.MemoryStream(byEnc),
            cryptoProvider.CreateDecryptor(btKey, btIV), CryptoStreamMode.Read));
        // The decrypted bytes are read back as text by StreamReader, which defaults to UTF-8 and
        // so matches the UTF-8 encoding applied in Encrypt_.
        return reader.ReadToEnd();
    }

    /// <summary>
    /// DES 加密字符串
    /// </summary>
    /// <param name="txt">待加密字符串</param>
    /// <param name="key">密钥,要求为8位</param>
    /// <param name="iv">密钥,要求为8位,和Decrypt中的key、iv一致才能正常解密</param>
    /// <returns>返回加密并经URL编码后的字符串</returns>
    public static string Encrypt_(string txt, string key = null, string iv = null)
    {
        key = GameFrameWork.UserFileData.GetInstance().GetStringForKey(ConfgName.DESKEY);
        iv = GameFrameWork.UserFileData.GetInstance().GetStringForKey(ConfgName.DESIV);
        if (string.IsNullOrEmpty(key))
        {
            key = Keys;
        }

        if (string.IsNullOrEmpty(iv))
        {
            iv = ivs;
        }

        byte[] inputByteArray = Encoding.UTF8.GetBytes(txt);
        using DESCryptoServiceProvider cryptoProvider = new DESCryptoServiceProvider();
        cryptoProvider.Mode = CipherMode.CBC;
        cryptoProvider.Key = Encoding.UTF8.GetBytes(key.ToCharArray());
        cryptoProvider.IV = Encoding.ASCII.GetBytes(iv);
        cryptoProvider.Padding = PaddingMode.PKCS7;
        using System.IO.MemoryStream ms = new System.IO.MemoryStream();
        using CryptoStream cs = new CryptoStream(ms, cryptoProvider.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        // FlushFinalBlock writes the padded last block; without it the output would be cut short.
        // With PKCS7, 5 input bytes become 8 and 8 input bytes become 16.
        cs.FlushFinalBlock();
        inputByteArray = ms.ToArray();
        // Base64 output can contain '+', '/' and '=', which UrlEncode turns into %2B, %2F and %3D.
        return UrlEncode(System.Convert.ToBase64String(inputByteArray), Encoding.UTF8);
    }

    /// <summary>
    /// Works in two passes. The first counts bytes that need escaping and returns the input
    /// unchanged when there are none. The second writes into a buffer sized exactly: a space stays
    /// one byte as '+', and every other unsafe byte grows by two. For "a b/", one unsafe byte gives
    /// length 4 + 2 = 6 and the result "a+b%2F". Each byte is encoded separately, so a multi-byte
    /// character becomes several %XX groups.
    /// </summary>
    public static string UrlEncode(string str, Encoding encoding)
    {
        if (encoding == null)
            encoding = Encoding.UTF8;
        byte[] bytes = encoding.GetBytes(str);
        int spaceCount = 0;
        int unsafeCount = 0;
        for (int index = 0; index < bytes.Length; ++index)
        {
            // Each byte is cast straight to char, so bytes of 0x80 and above fall outside the safe
            // set and are escaped.
            char ch = (char)bytes[index];
            if (ch == ' ')
                ++spaceCount;
            else if (!DESEncrypt.IsUrlSafeChar(ch))
                ++unsafeCount;
        }

        if (spaceCount == 0 && unsafeCount == 0)
            return str;
        byte[] encoded = new byte[bytes.Length + unsafeCount * 2];
        int position = 0;
        for (int index = 0; index < bytes.Length; ++index)
        {
            byte current = bytes[index];
            char ch = (char)current;
            if (DESEncrypt.IsUrlSafeChar(ch))
                encoded[position++] = current;
            else if (ch == ' ')
            {
                encoded[position++] = (byte)'+';
            }
            else
            {
                encoded[position++] = (byte)'%';
                encoded[position++] = (byte)DESEncrypt.IntToHex(current >> 4 & 15);
                encoded[position++] = (byte)DESEncrypt.IntToHex(current & 15);
            }
        }

        // All output bytes are ASCII, so decoding them with a UTF-8 encoding yields the same
        // characters.
        return encoding.GetString(encoded);
    }

    /// <summary>
    /// Only ASCII letters, digits and ! ( ) * - . _ pass through unescaped.
    /// </summary>
    private static bool IsUrlSafeChar(char ch)
    {
        return (ch >= 'a' && ch <= 'z' || ch >= 'A' && ch <= 'Z' || ch >= '0' && ch <= '9' ||
                ch == '!' || ch == '(' || ch == ')' || ch == '*' ||
                ch == '-' || ch == '.' || ch == '_');
    }

    /// <summary>
    /// Maps 0–15 to an uppercase hex digit. For example, byte 0x2F gives '2' from its high nibble
    /// and 'F' from its low nibble.
    /// </summary>
    private static char IntToHex(int n)
    {
        if (n <= 9)
            return (char)(n + '0');
        return (char)(n - 10 + 'A');
    }
}
