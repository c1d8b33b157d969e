/*
 * Loads a packed byte table from a Unity text asset, undoes its optional DES encryption and
 * Deflate compression, and serves length-prefixed UTF-16 strings out of it by fixed offset.
 * CryptKeyManager's static constructor runs ReservedLockManager.ReadResourceRaw once and keeps the
 * result in CryptKeys, which every ReadString call indexes. SecureDataManager returns those
 * strings as keys and IVs, and keeps a per-session key and IV set by GenerateYelshoi. It also
 * stores a cookie value in PlayerPrefs under a key read from the same table. ReservedLockManager's
 * two static MemoryStreams are shared by every decode, and ReadResource uses cipherLock so only
 * one decode uses them at a time.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using System.Text;
using System.Reflection;
using Ionic.Zlib;
using UnityEngine;


/// <summary>
/// Decrypts and decompresses the embedded resource data containing the
/// encoded/encrypted data and stores it for future use.
/// </summary>
internal class ReservedLockManager
{
    /// <summary>
    /// Held by ReadResource for a whole decode, because readBuffer and decompressionBuffer below
    /// are shared static state.
    /// </summary>
    private static readonly object cipherLock = new object();

    private static readonly int highLimit = Int32.MaxValue;
    private static readonly int lowLimit = Int32.MinValue;
 
    /// <summary>
    /// Reused by every decode: readBuffer receives decrypted bytes and decompressionBuffer receives
    /// inflated bytes, and each decode sets Position back to 0 before writing.
    /// </summary>
    private static readonly MemoryStream decompressionBuffer = new MemoryStream(0);
    private static readonly MemoryStream readBuffer = new MemoryStream(0);
    private static readonly byte keyMark;

    /// <summary>
    /// Returns the name of the assembly from the fully qualified assembly
    /// name.
    /// </summary>
    /// <param name="asm"> An assembly object.  The name of this assembly will
    /// be return. </param>
    /// <returns> The name of the assembly as a string. </returns>
    private static string GetAssemblyName(Assembly asm)
    {
        string fullname = asm.FullName;
        // FullName has the form "Name, Version=..., Culture=..., PublicKeyToken=...", so the text
        // before the first comma is the simple name; with no comma the whole string is returned.
        int commaIndex = fullname.IndexOf(',');

        if (commaIndex >= 0)
        {
            fullname = fullname.Substring(0, commaIndex);
        }

        return fullname;
    }

    /// <summary>
    /// Returns the public key token of the fully qualified assembly name.  The
    /// key token is what ties the assembly to an authenticated source (that
    /// is, whoever digitally signed and assembly).
    /// </summary>
    /// <param name="asm"> An assembly object.  The key token of this assembly
    /// will be returned. </param>
    /// <returns> A byte array containing the key token of the assembly. </returns>
    private static byte[] GetKeyToken(Assembly asm)
    {
        // try/catch handles when the PublicKeyToken is not returned...
        try
        {
            string fullname = asm.FullName;
            // Accepts either spelling of the field name; if neither is present the method returns
            // null.
            int index = fullname.IndexOf("PublicKeyToken=");

            if (index < 0)
            {
                index = fullname.IndexOf("publickeytoken=");
            }

            if (index < 0)
            {
                return null;
            }
            // 15 is the length of "PublicKeyToken=", so index now points at the token's first
            // character.
            index += 15;

            // An unsigned assembly shows "null" in this field, and there is no token bytes to
            // return.
            if (fullname[index] == 'n' || fullname[index] == 'N')
            {
                return null;
            }

            // The token is 16 hex digits, which is 8 bytes. BitConverter yields them in machine
            // order, which is little-endian on common platforms, so the reverse restores the
            // written order: "0123456789abcdef" becomes 01 23 45 67 89 ab cd ef. A short name or
            // bad hex throws, and the catch turns that into null.
            string tok = fullname.Substring(index, 16);
            long tokenval = Int64.Parse(tok, System.Globalization.NumberStyles.HexNumber);
            byte[] keyToken = BitConverter.GetBytes(tokenval);
            Array.Reverse(keyToken);
            return keyToken;
        }
        catch { }

        return null;
    }


    /// <summary>
    /// Read all the binary data from a stream store it in a byte array.  The
    /// binary data in a stream takes on several forms -- some data may be
    /// encrypted, some data may be encrypted and compressed, and some data
    /// may be compressed.  Whatever these forms, the various binary
    /// representations must be undone to yield the original (e.g.,
    /// uncompressed, unencrypted) data.
    /// </summary>
    /// <param name="strm"> An IO Stream to be read. </param>
    /// <returns> A byte[] item containing every byte from the stream. </returns>
    internal static byte[] ReadResource(Stream strm)
    {
        byte[] ret;
        lock (cipherLock)
        {
            // The whole decode runs inside the lock so the shared buffers are never written by two
            // threads at once.
            ret = ReadResourceExtra(0x61, strm);
        }

        return ret;
    }

    internal static byte[] ReadResourceRaw(long dummy, Stream strm)
    {
        byte[] ret;

        try
        {
            ret = ReadResource(strm);
        }
        catch (System.Security.HostProtectionException)
        {
            ret = ReadResourceExtra(0x61, strm);
        }

        return ret;
    }

    internal static byte[] ReadResourceExtra(long dummy, Stream strm)
    {
        Stream s = strm;
        MemoryStream retMs = null;

        // Skips the first three header bytes; the fourth byte carries the flags.
        for (int i = 1; i < 4; i++)
        {
            strm.ReadByte();
        }

        // ReadByte gives 0–255, so after the inversion only the low byte matters to the tests
        // below, and a flag is on when its stored bit is 0. Example: a stored 0xF5 inverts to
        // 0x0A, which sets both 0x02 (encrypted) and 0x08 (compressed). A stored 0xFF sets neither
        // flag, so the payload is returned as it is.
        ushort marker = (ushort)strm.ReadByte();
        marker = (ushort)~marker;

        // is data encrypted? ...
        if ((marker & 0x02) != 0)
        {
            // set up the decryptor

            DESCryptoServiceProvider cipher = new DESCryptoServiceProvider();

            // first 8 bytes is the IV ...
            byte[] IV = new byte[8];
            // When the data is encrypted, the layout after the 4-byte header is an 8-byte IV, an
            // 8-byte key, and then ciphertext up to the end of the stream.
            strm.Read(IV, 0, 8);
            cipher.IV = IV;

            // next 8 bytes is the Key ...
            byte[] key = new byte[8];
            strm.Read(key, 0, 8);

            // if the key is zero, then use the public key token of the
            // defining assembly
            bool allZero = true;
            foreach (byte b in key)
            {
                if (b != 0)
                {
                    allZero = false;
                    break;
                }
            }

            if (allZero)
            {
                key = GetKeyToken(System.Reflection.Assembly.GetExecutingAssembly());
            }

            cipher.Key = key;

            // prepare the buffer in which to store the (decrypted/compressed)
            // resource
            if (readBuffer == null)
            {
                if (highLimit == Int32.MaxValue)
                {
                    readBuffer.Capacity = (int)strm.Length;
                }
                else
                {
                    readBuffer.Capacity = highLimit;
                }
            }

            readBuffer.Position = 0;

            // decrypt ...
            ICryptoTransform decryptor = cipher.CreateDecryptor();

            int inputBlockSize = decryptor.InputBlockSize;
            int outputBlockSize = decryptor.OutputBlockSize;

            byte[] outputBlock = new byte[decryptor.OutputBlockSize];
            byte[] inputBlock = new byte[decryptor.InputBlockSize];

            // The position is tracked by hand so the loop can tell when only the final block is
            // left.
            int pos = (int)strm.Position;

            // A block is transformed here only if more bytes follow it, so the last 1–8 bytes
            // always reach TransformFinalBlock, which strips the padding. Example: with 20 header
            // bytes and a length of 52, blocks at 20, 28 and 36 go through the loop, and the block
            // at 44 is final.
            for (; pos + inputBlockSize < strm.Length; pos += inputBlockSize)
            {
                strm.Read(inputBlock, 0, inputBlockSize);
                int numOut = decryptor.TransformBlock(
                    inputBlock, 0, inputBlockSize, outputBlock, 0);
                
                readBuffer.Write(outputBlock, 0, numOut);
            }

            strm.Read(inputBlock, 0, (int)(strm.Length - pos));
            byte[] finalBits = decryptor.TransformFinalBlock(inputBlock, 0,
                    (int)(strm.Length - pos));
            readBuffer.Write(finalBits, 0, finalBits.Length);

            // the final output should be in readBuffer...

            Stream newresult = readBuffer;
            // The position goes back to the start so the Deflate step reads the plaintext from its
            // first byte.
            newresult.Position = 0;

            // set up for "decompression" next ...
            s = readBuffer;
            retMs = readBuffer;
        }

        // is the data compressed?
        if ((marker & 0x08) != 0)
        {
            if (decompressionBuffer == null)
            {
                if (lowLimit == Int32.MinValue)
                {
                    decompressionBuffer.Capacity = (int)s.Length * 2;
                }
                else
                {
                    decompressionBuffer.Capacity = lowLimit;
                }
            }

            decompressionBuffer.Position = 0;
            // If the data was not encrypted, s is still the input stream, positioned just past the
            // 4-byte header.
            DeflateStream cstrm = new DeflateStream(s, CompressionMode.Decompress);

            int bufferSize = 1000;
            byte[] buffer = new byte[bufferSize];
            int bytesRead;
            // Inflated data is copied in 1000-byte chunks, and the loop ends on the first read
            // that returns fewer than 1000 bytes.
            do
            {
                bytesRead = cstrm.Read(buffer, 0, bufferSize);

                if (bytesRead > 0)
                {
                    decompressionBuffer.Write(buffer, 0, bytesRead);
                }
            }
            while (bytesRead >= bufferSize);

            retMs = decompressionBuffer;
        }

        // a little confusing, but if the data has been compressed and/or
        // encrypted, the data has been decompressed/decrypted by this point,
        // otherwise the data needs to be read from the stream...
        if (retMs != null)
        {
            // ToArray copies the buffer's contents regardless of its Position.
            return retMs.ToArray();
        }
        else
        {
            // With neither flag set, every byte after the 4-byte header is returned unchanged.
            byte[] _ret = new byte[strm.Length - strm.Position];
            strm.Read(_ret, 0, _ret.Length);
            return _ret;
        }
    }
}

internal class CryptKeyManager
{
    /// <summary>
    /// Filled once by the static constructor, before any ReadString call can index it.
    /// </summary>
    internal static readonly byte[] CryptKeys;
    static CryptKeyManager()
    {
        if (CryptKeys == null)
        {
            #region string base64
            string securekey = "U2VjdXJlRGF0YU1hbmFnZXIk";
            #endregion

            byte[] securebyte = Convert.FromBase64String(securekey);
            securekey = System.Text.Encoding.UTF8.GetString(securebyte, 0, securebyte.Length);

            // If the asset is missing, assetData is null and the static constructor throws, which
            // leaves CryptKeyManager unusable.
            TextAsset assetData = Resources.Load("DefineResources/Assembly") as TextAsset;
            Stream reourcesData = new MemoryStream(assetData.bytes);
            CryptKeys = ReservedLockManager.ReadResourceRaw(0x61, reourcesData);
        }
    }

    /// <summary>
    /// The length prefix at offset takes 1, 2 or 4 bytes, chosen by the top two bits of its first
    /// byte; offset is then moved past the prefix to the string data.
    /// </summary>
    internal static string ReadString(int offset)
    {
        int length;
        // High bit clear: a one-byte length from 0 to 127.
        if ((CryptKeys[offset] & 0x80) == 0)
        {
            length = CryptKeys[offset];
            offset += 1;
        }
        else if ((CryptKeys[offset] & 0x40) == 0)
        {
            length = (CryptKeys[offset] & ~0x80) << 8;
            length |= CryptKeys[offset + 1];
            offset += 2;
        }
        else
        {
            length = (CryptKeys[offset] & ~0xC0) << 24;
            length |= (CryptKeys[offset + 1]) << 16;
            length |= (CryptKeys[offset + 2]) << 8;
            length |= (CryptKeys[offset + 3]);
            offset += 4;
        }

        // A zero length returns an empty string without decoding anything.
        if (length < 1)
        {
            return string.Empty;
        }

        // The length counts bytes and the data is UTF-16 little-endian, so 260 bytes give 130
        // characters. Interning makes repeated reads of the same offset return one shared string
        // instance.
        string working = Encoding.Unicode.GetString(CryptKeys, offset, length);
        return string.Intern(working);
    }
}


public sealed class SecureDataManager
{
    private static string xigncodeCryptKey = null;

    /// <summary>
    /// authKey and authIV are set only by GenerateYelshoi and stay null until it runs;
    /// GetNetworkCryptKey(false) and GetNetworkCryptIV(false) return them as they are.
    /// </summary>
    private static string authKey = null;
    private static string authIV = null;
    
    private static AndroidJavaRunnable onClearCookie = null;
    private static AndroidJavaRunnable onLoadCookie = null;

    /// <summary>
    /// The value lives in PlayerPrefs under the table string at offset 392, so it persists between
    /// sessions; the getter returns an empty string when the key was never set.
    /// </summary>
    public static string xigncodeCookie
    {
        private set
        {
            PlayerPrefs.SetString(CryptKeyManager.ReadString(392), value);
        }

        get
        {
            return PlayerPrefs.HasKey(CryptKeyManager.ReadString(392)) ? PlayerPrefs.GetString(CryptKeyManager.ReadString(392)) : string.Empty;
        }
    }

    public static string xigncodeCookieSeed { set; get; }

    /// <summary>
    /// Each getter below returns the table string at a fixed offset, so these offsets must match
    /// the table's layout.
    /// </summary>
    public static string GetCryptKey()
    {
        return CryptKeyManager.ReadString(1);
    }

    public static string GetCryptIV()
    {
        return CryptKeyManager.ReadString(66);
    }

  

    public static string GetIDKeyStart()
    {
        return CryptKeyManager.ReadString(99);
    }

    public static string GetIDKeyEnd()
    {
        return CryptKeyManager.ReadString(114);
    }

    /// <summary>
    /// isDefault selects the fixed key from the table; otherwise the session key from
    /// GenerateYelshoi is returned.
    /// </summary>
    public static string GetNetworkCryptKey(bool isDefault)
    {
        if (isDefault)
        {
            return CryptKeyManager.ReadString(129);
        }

        return authKey;
    }

    public static string GetNetworkCryptIV(bool isDefault)
    {
        if (isDefault)
        {
            return CryptKeyManager.ReadString(194);
        }

        return authIV;
    }
    

    /// <summary>
    /// The key comes from hashing c + s and the IV from hashing s + c, so argument order matters.
    /// Substring throws if CreateString returns fewer than 32 or 16 characters.
    /// </summary>
    public static void GenerateYelshoi(string c, string s)
    {
        authKey = CreateString(c + s).Substring(0, 32);
        authIV = CreateString(s + c).Substring(0, 16);
    }

    /// <summary>
    /// The string is encoded as UTF-8 and hashed with MD5 into 16 bytes. Each byte is then
    /// formatted with the format string at table offset 227 and lowercased.
    /// </summary>
    private static string CreateString(string str)
    {
        System.Text.StringBuilder returnValue = new System.Text.StringBuilder();
        byte[] byteData = System.Text.Encoding.UTF8.GetBytes(str);
        byte[] byteHashData = new System.Security.Cryptography.MD5CryptoServiceProvider().ComputeHash(byteData);

        foreach (byte bt in byteHashData)
        {
            returnValue.Append(bt.ToString(CryptKeyManager.ReadString(227)).ToLower());
        }

        return returnValue.ToString();
    }
}
