/*
 * Returns the MD5 hash of a string's UTF-8 bytes as lowercase hexadecimal text.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

[NotRenamed]
[NotConverted]
public static class MD5Wrapper
{

    [NotRenamed]
    public static string Md5Sum(string strToEncrypt)
    {
        var ue = new UTF8Encoding();
        var bytes = ue.GetBytes(strToEncrypt);

        var md5 = new MD5CryptoServiceProvider();
        var hashBytes = md5.ComputeHash(bytes);

        string hashString = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++)
        {
            // Each byte becomes two hex digits, so the byte 10 gives "a", which is padded to "0a";
            // the 16 hash bytes therefore yield 32 characters.
            hashString += Convert.ToString(hashBytes[i], 16).PadLeft(2, '0');
        }

        return hashString.PadLeft(32, '0');
    }
}
