/*
 * Sends encrypted, deflate-compressed requests through Unity's WWW and turns every outcome into a
 * response string for the caller's callback. PostAsync and PostTimeOut share the www field.
 * Whichever finishes first calls PacketCallback, which disposes and nulls www, and the other then
 * sees null and exits. PacketCallback also releases the PacketLockManager lock with the parsed
 * error code before the callback runs. DownloadImage and PostDownloadTimeOut repeat the same race
 * for textures.
 */
using System;
using UnityEngine;
using System.Text;
using System.Collections;
using GameResource;
using GameMessage;

using System.Collections.Generic;

public class NetworkRequester
{
    /// <summary>
    /// The single pending request; null means none is pending or it has already been answered.
    /// </summary>
    private WWW www;
    private string _URL;
    public NetworkRequester(string url)
    {
        _URL = url;
    }

    private static string _DATE = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");

    private string _UnpackToString(byte[] responseData)
    {
        string responseString = Ionic.Zlib.DeflateStream.UncompressString(responseData);
        return responseString;
    }

    public IEnumerator PostAsync(long lordIdx, PacketCmd packetCMD, string postString, WWWOnPacket callBack)
    {
        // Locked before sending; PacketCallback unlocks it on success, error and timeout.
        PacketLockManager.instance.Lock(packetCMD.CMD);

        bool isUserDefaultEncryptKey = false;

        // Exception-log packets are always encrypted with the default key rather than the current
        // one.
        if (packetCMD.CMD.CompareTo("LOG_EXCEPTION_ERRORS") == 0)
        {
            isUserDefaultEncryptKey = true;
        }

        string encString = NetworkYelshoi.instance.YelshoiString(postString, isUserDefaultEncryptKey);
        // The body is encrypted first, then compressed; responses are unpacked in the reverse
        // order.
        byte[] postBytes = Ionic.Zlib.DeflateStream.CompressString(encString);

        Dictionary<string, string> header = new Dictionary<string, string>();
        header["Accept"] = "application/json";
        header["Accept-Charset"] = "utf-8";
        header["Accept-Encoding"] = "deflate";
        header["user_index"] = lordIdx.ToString();
        bool isLoginPacket = false;
        double loginTime = 0;
        if (packetCMD.CMD.CompareTo("LOGIN") == 0 || packetCMD.CMD.CompareTo("LOGIN_ANDROID") == 0)
        {
            isLoginPacket = true;
        }
        if (isLoginPacket)
        {
            // Latency is the GameRule.totalSecond difference across the request: 100.0 at send and
            // 100.4 on response reports 0.4.
            loginTime = GameRule.totalSecond;

        }
        www = new WWW(_URL, postBytes, header);

        yield return www;

        if (isLoginPacket)
        {

            GameStatistics.instance.LoginRatency(Convert.ToSingle(GameRule.totalSecond - loginTime));
        }
        // Null here means PostTimeOut has already answered, so this coroutine stops without a
        // second callback.
        if (www == null)
            yield break;

        string responseString = string.Empty;

        if (www.error == null)
        {
            try
            {
                responseString = _UnpackToString(www.bytes);
                responseString = NetworkYelshoi.instance.BanderoYelshoiString(responseString);
            }
            catch
            {
                // A decompression or decryption failure becomes a synthetic packet with error
                // 5001, so the callback still receives JSON.
                responseString = "{\"CMD\":\"" + packetCMD.CMD + "\", \"ERROR\":5001}";
            }
        }
        else
        {
            // Transport errors map to error 20002.
            responseString = "{\"CMD\":\"" + packetCMD.CMD + "\", \"ERROR\":20002}";
        }

        PacketCallback(callBack, postString, responseString);
    }

    public IEnumerator PostTimeOut(string packetName, string postString, WWWOnPacket callBack)
    {
        yield return new WaitForSeconds(NetworkDefine.PacketTimeOutSecond);

        // If the request was answered first, www is null and this exits without a callback.
        if (www == null)
            yield break;

        string responseString = "{\"CMD\":\"" + packetName + "\", \"ERROR\":20003}";
        PacketCallback(callBack, postString, responseString);
    }

    private void PacketCallback(WWWOnPacket callBack, string postString, string responseString)
    {
        // Nulling www before the callback is what makes the other pending coroutine exit.
        www.Dispose();
        www = null;

        // The command name is read back from the request JSON, not from the response.
        PacketCmd postCMD = UtilFunc.JsonDeserialize<PacketCmd>(postString);
        ResultPacket receivePacket = NetworkManager.ParseRecievePacket<ResultPacket>(postCMD, responseString);

        PacketLockManager.instance.Unlock(postCMD.CMD, receivePacket.ERROR);
        callBack(postString, responseString);
    }

    /// <summary>
    /// Blocking variant. It spins on isDone on the calling thread, maps transport errors to error
    /// 503 with CMD ERROR, and lets decode exceptions propagate to the caller.
    /// </summary>
    public void Post(string postString, WWWOnPacket callBack)
    {
        string encString = NetworkYelshoi.instance.YelshoiString(postString);
        byte[] postBytes = Ionic.Zlib.DeflateStream.CompressString(encString);

        www = new WWW(_URL, postBytes);
        while (!www.isDone)
        {
        }
        string responseString = string.Empty;

        if (www.error == null)
        {
            responseString = _UnpackToString(www.bytes);
            responseString = NetworkYelshoi.instance.BanderoYelshoiString(responseString);
        }
        else
        {
            responseString = "{\"CMD\":\"ERROR\", \"ERROR\":503}";
        }

        PacketCallback(callBack, postString, responseString);
    }
    public IEnumerator DownloadImage(string imageName, WWWOnTexture callBack)
    {
        // The constructor URL is the image itself; imageName is only passed through to the
        // callback.
        www = new WWW(_URL);

        yield return www;
        if (www == null)
            yield break;

        DownloadTextureCallback(callBack, imageName, www.texture);
    }

    private void DownloadTextureCallback(WWWOnTexture callBack, string imageName, Texture2D downloadTexture)
    {
        www.Dispose();
        www = null;

        callBack(imageName, downloadTexture);
    }

    public IEnumerator PostDownloadTimeOut(WWWOnTexture callBack, string imageName)
    {
        yield return new WaitForSeconds(NetworkDefine.PacketTimeOutSecond);

        if (www == null)
            yield break;

        // On timeout, the callback receives a null texture.
        DownloadTextureCallback(callBack, imageName, null);
    }
}
