/*
 * Encrypts outgoing packet strings and decrypts responses with Rijndael, using either the default
 * or the generated key pair from SecureDataManager; it also provides an MD5 hex digest. The single
 * shared instance holds the choice. It starts on the default pair, MakeYelshoi generates and
 * switches to the other pair, and SetDefaultYelshoi switches back. Encryption and decryption must
 * use the same pair for a round trip to succeed.
 */
using System;
using System.Text;
using UnityEngine;
using System.Security.Cryptography;

class NetworkYelshoi
{
    private bool isUserDefaultYelshoi = true;
    private NetworkYelshoi() { }
    private static readonly NetworkYelshoi _instance = new NetworkYelshoi();
    public static NetworkYelshoi instance { get { return _instance; } }
    public void SetDefaultYelshoi()
    {
        isUserDefaultYelshoi = true;
    }
    public void MakeYelshoi(string cYelshoi, string sYelshoi)
    {
        isUserDefaultYelshoi = false;
        SecureDataManager.GenerateYelshoi(cYelshoi, sYelshoi);
    }

    public string YelshoiString(string inputString, bool isForceDefaultYelshoi = false)
    {
        byte[] inputData = Encoding.UTF8.GetBytes(inputString);

        RijndaelManaged rm = new RijndaelManaged();
        rm.KeySize = 256;
        rm.BlockSize = 128;

        bool isUserDefault = isUserDefaultYelshoi;

        if (isForceDefaultYelshoi)
        {
            isUserDefault = true;
        }
        // The key and IV are the UTF-8 bytes of the stored strings, so they must encode to exactly
        // 32 and 16 bytes; other lengths make the setters throw.
        rm.Key = Encoding.UTF8.GetBytes(SecureDataManager.GetNetworkCryptKey(isUserDefault));
        rm.Mode = CipherMode.CBC;
        rm.Padding = PaddingMode.PKCS7;
        rm.IV = Encoding.UTF8.GetBytes(SecureDataManager.GetNetworkCryptIV(isUserDefault));

        ICryptoTransform Code = rm.CreateEncryptor();
        byte[] Conversion = Code.TransformFinalBlock(inputData, 0, inputData.Length);

        // Base64 keeps the ciphertext as text before NetworkRequester deflates it.
        return Convert.ToBase64String(Conversion, 0, Conversion.Length);
    }

    public string BanderoYelshoiString(string inputString, bool isForceDefaultYelshoi = false)
    {
        // Reverses YelshoiString: Base64 decode, decrypt with the same mode and padding, then
        // UTF-8 decode. Bad Base64 or bad padding throws, which PostAsync turns into error 5001.
        byte[] inputData = System.Convert.FromBase64String(inputString);

        RijndaelManaged rm = new RijndaelManaged();

        bool isUserDefault = isUserDefaultYelshoi;

        if (isForceDefaultYelshoi)
        {
            isUserDefault = true;
        }

        rm.KeySize = 256;
        rm.BlockSize = 128;
        rm.Key = Encoding.UTF8.GetBytes(SecureDataManager.GetNetworkCryptKey(isUserDefault));
        rm.Mode = CipherMode.CBC;
        rm.Padding = PaddingMode.PKCS7;
        rm.IV = Encoding.UTF8.GetBytes(SecureDataManager.GetNetworkCryptIV(isUserDefault));

        ICryptoTransform Code = rm.CreateDecryptor();
        byte[] Conversion = Code.TransformFinalBlock(inputData, 0, inputData.Length);

        return System.Text.Encoding.UTF8.GetString(Conversion);
    }

    public string GetMD5Hash(string originString)
    {
        StringBuilder Sb = new StringBuilder();

        byte[] data = Encoding.UTF8.GetBytes(originString);
        byte[] hash = new MD5CryptoServiceProvider().ComputeHash(data);

        foreach (byte b in hash)
            Sb.Append(b.ToString("x2").ToLower());

        return Sb.ToString();
    }
}
