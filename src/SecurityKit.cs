/*
 * Computes MD5 digests of the classes.dex and CERT.RSA files found under ChannelMgr's
 * externalStorage directory. Each getter first returns its static string if that string is not
 * empty; otherwise it reads the whole file, hashes it and returns the digest as text. Any
 * exception gives an empty string, and only the certificate getter logs it.
 */
using System;
using System.IO;
using UnityEngine;

public static class SecurityKit
{
    public static bool bSent = false;
    public static string md5Str = "";
    public static string certMd5 = "";

    public static string GetDexMd5()
    {
        if (md5Str != "")
        {
            return md5Str;
        }

        String _strFilePath = ChannelMgr.GetInstance().externalStorage + "/classes.dex";

        try
        {     
            // The whole file is read into one buffer sized from its length before hashing.
            FileStream file = new FileStream(_strFilePath, FileMode.Open);
            int _len = (int)file.Length;
            byte[] buff = new byte[_len];
            file.Read(buff, 0, _len);
            file.Close();
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();       
            byte[] _lstrResult = md5.ComputeHash(buff);
            string _strResult = "";
            foreach (byte _lszResult in _lstrResult)
            {
                // Each byte is written in base 16 with no padding: 0xAB becomes "ab" and 0x0A
                // becomes "a".
                _strResult += System.Convert.ToString(_lszResult, 16);
            }

            return _strResult;
        }
        catch (Exception e)
        {
            return "";
        }
    }

    public static string GetCertMd5()
    {
        if (certMd5 != "")
        {
            return certMd5;
        }

        String _strFilePath = ChannelMgr.GetInstance().externalStorage + "/CERT.RSA";

        try
        {
            FileStream file = new FileStream(_strFilePath, FileMode.Open);
            int _len = (int)file.Length;
            byte[] buff = new byte[_len];
            file.Read(buff, 0, _len);
            file.Close();
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();       
            byte[] _lstrResult = md5.ComputeHash(buff);
            string _strResult = string.Empty;
            foreach (byte _lszResult in _lstrResult)
            {
                _strResult += System.Convert.ToString(_lszResult, 16);
            }

            return _strResult;
        }
        catch (Exception e)
        {
            // The exception is logged before the empty result is returned, unlike GetDexMd5, which
            // returns without logging.
            Debug.Log("wwww exception "+ e);
            return string.Empty;
        }
    }
}
