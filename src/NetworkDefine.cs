/*
 * Holds the client's network settings: game, patch, exception, shop and chat endpoints, plus the
 * packet timeout shared with the requester. GetServerAddress picks a game server by node from
 * serverAddresses. SetServerAddresses fills that array with a single live entry; before it runs,
 * urlGameServer is returned instead.
 */
using UnityEngine;

public static class NetworkDefine
{
    public const string ClientVersionGlobal = "1.66.7";
    public const string ClientVersionJAPAN = "1.17.1";

    public const string ClientVersionCHINA = "1.68.1";

    public const string urlDevGameServer = "http://172.16.230.218:8010";
    public const string urlDevGameServer2 = "http://172.16.230.231:8010";
    public const string urlDevGameServer3 = "http://172.16.230.232:8010";
    public const string urlDevGameServer4 = "http://172.16.230.87:8010";
    public static string urlGameServer = "https://game-live.example";
    public const string urlLiveGameServer = "https://game-live.example";
    public const string urlQAGameServer = "http://203.0.113.10:8010";
    public static string[] serverAddresses = null;
    public static string urlPatchServer = "http://cdn.example/patch/aos/live";
    public const string urlPatchChinaLive = "http://cdn.example/patch/aos/live";

    public const string urlPatchChinaAWSLive = "http://cdn.example/patch/aos/shen";
    public const string urlPatchChinaQA = "http://cdn.example/patch/aos/qa";
    public static string urlExceptionServer = "http://10.66.220.131:8044";
    /// <summary>
    /// Copied once during static initialisation, so later changes to urlGameServer do not carry
    /// over.
    /// </summary>
    public static string urlShopServer = urlGameServer;
    /// <summary>
    /// The setter stores the value with a socket.io path appended, so setting X makes the getter
    /// return X/socket.io/. Until it is set, the getter returns null.
    /// </summary>
    public static string urlChatServer { get { return _urlChatServer; } set { _urlChatServer = string.Format("{0}/socket.io/", value); } }

    public const string PatchURL = "http://cdn.example/patch/aos/live";

    public const string ImageURL = "http://cdn.example/yzgj/image/aos/live/image_0";


    public static string ClientVersion
    {
        get
        {
            // Always reports the China version constant.
            return NetworkDefine.ClientVersionCHINA;
        }
    }
    private static string _urlChatServer = null;
    /// <summary>
    /// Read by every timeout coroutine in NetworkRequester, and set back to 120 by ProcessLogin
    /// after login.
    /// </summary>
    public static float PacketTimeOutSecond=120.0f;
    public static float DummyServerDelayTime=0.01f;

    public const string TapjoySDKKeyGlobalIOS = "<TAPJOY_SDK_KEY_GLOBAL_IOS>";
    public const string TapjoySDKKeyGlobalAOS = "<TAPJOY_SDK_KEY_GLOBAL_AOS>";

    public const string TapjoySDKKeyJapanIOS = "<TAPJOY_SDK_KEY_JAPAN_IOS>";
    public const string TapjoySDKKeyJapanAOS = "<TAPJOY_SDK_KEY_JAPAN_AOS>";

    public const string TapjoySDKKeyTestIOS = "<TAPJOY_SDK_KEY_TEST_IOS>";
    public const string TapjoySDKKeyTestAOS = "<TAPJOY_SDK_KEY_TEST_AOS>";

    public const string TapjoyGCMKeyGlobal = "<TAPJOY_GCM_SENDER_ID_GLOBAL>";
    public const string TapjoyGCMKeyJapan = "<TAPJOY_GCM_SENDER_ID_JAPAN>";


    public  static string GetServerAddress(VALRITOServerNode  serverNode)
    {
        
        // With no list, the single urlGameServer is used. An out-of-range node or None falls back
        // to the first entry; for example, after SetServerAddresses, any node with index 1 or more
        // resolves to element 0.
        if (serverAddresses == null || serverAddresses.Length <= 0)
            return urlGameServer;
        if (serverAddresses.Length<= (int)serverNode|| serverNode==VALRITOServerNode.None)
            return serverAddresses[0];
        return serverAddresses[(int)serverNode];
    }
    public static bool  IsNeedPatchServerNodeAddresses()
    {
        return true;
    }
    public static void SetServerAddresses()
    {
        serverAddresses = new string[1];
        // The array has one slot, so this assignment needs VALRITOServerNode.Global to equal 0;
        // any other value throws IndexOutOfRangeException.
        serverAddresses[(int)VALRITOServerNode.Global] = urlLiveGameServer;

    }
}
