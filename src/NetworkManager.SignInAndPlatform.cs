/*
 * Connects the game to a native Android host and a login platform: it exits through the Android
 * activity, and it accepts login results either as JSON (OnTSILogin) or as a pipe-delimited string
 * (OnTSILoginAndroid). Both login handlers store the result in tsiLoginResult and set guest mode
 * from the login type. They then either log out, if the game is already in the Lobby, or send a
 * certification packet to the game server. OnCheckCertification derives uid and siteID from the
 * server reply, then sends a tracking packet and the login packet. Purchase handlers pass order
 * data to the native side and poll for delivered goods with a bounded number of retries.
 */
using System;
using UnityEngine;

public partial class NetworkManager : MonoBehaviour {
    
    public static void CallExit()
    {
        Debug.Log("UnityCall:Exit");

        // Gets the current activity through the UnityPlayer class and calls its exitGame method,
        // so this works only on Android.
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

        AndroidJavaObject activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

        activityObject.Call("exitGame");
    }

    public void ShowAgreement()
    {


    }

    public void TSILogin()
    {
        CallOnLogin();
    }

    public void TSILoginBindingUser()
    {
        CallEnterUserCenter();
    }

    public void OnTSILogin(string resultMessage)
    {
        tsiLoginResult = UtilFunc.JsonDeserialize<TSILoginResult>(resultMessage);

        // A hongCheck equal to the literal "hongCheck" clears GameDefs.isHongCheck, and any other
        // value sets it.
        if (tsiLoginResult.hongCheck.CompareTo("hongCheck") == 0)
        {
            GameDefs.isHongCheck = false;
        }
        else
        {
            GameDefs.isHongCheck = true;
        }


        // Type "1" means a non-guest account and "2" a guest. Any other type returns early, with
        // no logout and no certification.
        switch (tsiLoginResult.loginType)
        {
            case "1":

                GameConfig.instance.isGuestMode = false;
                break;
            case "2":
                GameConfig.instance.isGuestMode = true;
                break;

            default:
                return;
        }

        // A login result that arrives while the game is in the Lobby logs the current session out
        // instead of certifying it.
        if (GameApp.instance.gameSceneType == GameSceneType.Lobby)
        {
            GameApp.instance.LogOut(LogOutType.System);

        }
        else
        {
            SendCheckCertification(tsiLoginResult.sign);
        }
    }

    public void OnTSILoginAndroid(string resultMessage)
    {
        Debug.Log(string.Format("OnTSILogin : {0}", resultMessage));
        // The expected format is "loginType|sign|channelID|appID", so "2|abc|7|100" gives guest
        // mode, sign "abc", channel "7" and app "100". A string with fewer than four fields throws
        // IndexOutOfRangeException.
        string[] resultData = resultMessage.Split('|');
        string loginType = resultData[0];
        string sign = resultData[1];
        string tsiID = resultData[2];

        string appID = resultData[3];
        if (tsiLoginResult == null)
            tsiLoginResult = new TSILoginResult();

        tsiLoginResult.loginType = loginType;
        tsiLoginResult.sign = sign;
        // If the native side sends the literal text "null", the previous TSI_CHANNEL_ID is kept.
        if (!tsiID.Equals("null"))
            NetworkManager.TSI_CHANNEL_ID = tsiID;

        NetworkManager.TSI_APPID = appID;
        switch (tsiLoginResult.loginType)
        {
            case "1":

                GameConfig.instance.isGuestMode = false;
                break;
            case "2":
                GameConfig.instance.isGuestMode = true;
                break;

            default:
                return;
        }

        if (GameApp.instance.gameSceneType == GameSceneType.Lobby)
        {
            // The Lobby case goes through OnTSILogOut, which records UserLogOut before sending the
            // logout.
            OnTSILogOut(string.Empty);

        }
        else
        {
            SendCheckCertification(tsiLoginResult.sign);
        }
    }

    public void TSILogOut(LogOutType logOutType)
    {
        GameConfig.instance.logOutType = logOutType;

        CallOnLogOut();
        // Guests also send a server logout after the native logout call.
        if (GameConfig.instance.isGuestMode && instance.SendLogout())
        {
            GameConfig.instance.logOutType = logOutType;
        }
    }

    public void OnTSILogOut(string resultMessage)
    {
        Debug.Log("OnLogOut");
        GameConfig.instance.logOutType = (LogOutType.UserLogOut);
        SendLogout();

    }

    public void TakeUserFeedback()
    {
        CallEnterUserCenter();

    }

    /// <summary>
    /// Returns "1" when there is no login result or the login type is "1", and "0" otherwise, so a
    /// guest login (type "2") gives "0".
    /// </summary>
    public string GetTSIGuestNumber()
    {

        if (tsiLoginResult == null)
            return "1";

        if (tsiLoginResult.loginType.CompareTo("1") == 0)
            return "1";


        return "0";

    }


    public TSILoginResult GetTSIData()
    {
        return tsiLoginResult;
    }

    public void UpdatePlayerLevel(string dataType, string level, string userID, string nickName)
    {

        // Passes the uid that OnCheckCertification derived, together with the guest number from
        // GetTSIGuestNumber.
        CallOnCreateAccount(dataType, level, userID, uid, GetTSIGuestNumber(), nickName);
    }




    private delegate bool Send(string url, object packetObject, WWWOnPacket onCompleteFunc);

    public void SendCheckCertification(string sign)
    {
        Debug.Log("SendCheckCertification:" + sign);
        Packet_CHECK_CERTIFICATION packet = new Packet_CHECK_CERTIFICATION();

        packet.platfom_type = NetworkManager.TSI_CHANNEL_ID;
        packet.cert_key = sign;
        packet.appid = NetworkManager.TSI_APPID;
        // The game login key is decrypted at runtime with the key and IV from SecureDataManager.
        packet.game_loginkey = UtilFunc.DecryptString("<ENCRYPTED_GAME_LOGIN_KEY>", SecureDataManager.GetCryptKey(), SecureDataManager.GetCryptIV());
        // The reply is handled by OnCheckCertification, which receives both the posted string and
        // the response string.
        _Send(NetworkDefine.urlGameServer, packet, OnCheckCertification);
    }
    private void OnCheckCertification(string postString, string responseString)
    {
        Debug.Log("OnCheckCertification:" + postString);

        Packet_CHECK_CERTIFICATION sendPacket = UtilFunc.JsonDeserialize<Packet_CHECK_CERTIFICATION>(postString);
        Result_CHECK_CERTIFICATION receivePakcet = ParseRecievePacket<Result_CHECK_CERTIFICATION>(sendPacket, responseString);

        // Every failure path shows a message and reopens the title window so the user can sign in
        // again, and then returns before uid is set.
        if (receivePakcet.ERROR != 0)
        {
            AlarmManager.instance.AlarmServerMessage(receivePakcet.CMD, receivePakcet);
            TitleGUI_CN title = GUIManager.instance.GetWindow<TitleGUI_CN>(WindowType.Title);
            title.ReopenWindow();

            return;
        }

        if (string.IsNullOrEmpty(receivePakcet.site_user_id))
        {
            AlarmManager.instance.AlarmClientMessage(string.Format("Invalid userID"));
            TitleGUI_CN title = GUIManager.instance.GetWindow<TitleGUI_CN>(WindowType.Title);

            title.ReopenWindow();
            return;
        }

        if (receivePakcet.site_user_id.CompareTo("0") == 0)
        {
            AlarmManager.instance.AlarmClientMessage("Unknown userID");
            TitleGUI_CN title = GUIManager.instance.GetWindow<TitleGUI_CN>(WindowType.Title);

            title.ReopenWindow();
            return;
        }

        // A prefix before the first underscore is stripped from site_user_id, so "7_12345" gives
        // uid "12345" and "a_b_c" gives "b_c". Without an underscore the whole id becomes uid, and
        // siteID always keeps the full value.
        if (receivePakcet.site_user_id.Contains("_"))
        {
            instance.uid = receivePakcet.site_user_id.Substring(receivePakcet.site_user_id.Split('_')[0].Length + 1);
        }
        else
        {
            instance.uid = receivePakcet.site_user_id;

        }

        instance.siteID = receivePakcet.site_user_id;

        CallSetUID(instance.uid);

        // The tracking packet is built from the JSON that Tracking returns for this channel, and
        // its appid and site_user_id are then overwritten.
        string jsonString = Tracking.Instance.GetJSONObjectinfo(NetworkManager.TSI_CHANNEL_ID);
        Packet_GET_TKIO_INSTALL trackingPacket = UtilFunc.JsonDeserialize<Packet_GET_TKIO_INSTALL>(jsonString);
        trackingPacket.appid = NetworkManager.TSI_TRACKING_ID;
        trackingPacket.site_user_id = receivePakcet.site_user_id;

        // The tracking send and the login send go out one right after the other, and
        // SendTrackingInstall does nothing with the tracking reply.
        _Send(NetworkDefine.urlGameServer, trackingPacket, SendTrackingInstall);



        //1. 로그인 패킷을 보낸다
        SendLogin("device_id", instance.siteID, string.Empty);

    }

    public void SendTrackingInstall(string postString, string responseString)
    {


    }







    public void OnCreateNicknameGUI(string nickname, bool isSelectMale)
    {

        // If the nickname fails verification, the method returns early and the nickname window
        // stays open.
        if (!GameRule.instance.VerifyNickName(nickname, true))
            return;

        GUIManager.instance.CloseWindow(WindowType.MakeNickname);

        instance.SendCreateAccount(nickname, instance.siteID, string.Empty, isSelectMale);



    }

    private void ExcuteReserveLocalPush(int localPushID, string pushMessage, int delayTime)
    {




    }

    private void ExcuteCancelLocalPush(int reserveId)
    {




    }

    private void CancelAllLocalPush()
    {


    }

    public void OnReceiveLocalNotification(string msg)
    {
        MessageBoxManager.instance.toastMessageBox.OpenWindow(msg);
    }

    public void OnTryPurchase(string shopCode, string orderNumber, string tsicburl, string pitemid = "", string poid = "", string product_id = "", string cusinfo = "")
    {
        // shopCode is a hex string that is converted into the shop table id. An unknown id ends
        // the method silently.
        int uniqueID = DataFunc.ConvertHexU32(shopCode);

        ShopData shopData = ShopDataManager.GetData(uniqueID);
        if (shopData == null)
        {
            return;
        }

        CashPriceTable cashTable = CashPriceTableManager.GetDataWithValue(CashPriceColumn.cash, shopData.cashPrice);
        // The price row is looked up by the item's cash price, and its cny value times 100 (6
        // gives 600) is passed both as an int and as a string.
        int gemPriceWon = cashTable.cny * 100;
        CallOnTryPurchase(LordUserManager.instance.lordData.lordID.ToString(), uid, GetTSIGuestNumber(), orderNumber, gemPriceWon, gemPriceWon.ToString(), product_id, shopData.name, tsicburl, pitemid, poid, cusinfo);

        if (GameConfig.instance.isInspectServer == false)
        {
            // This report is skipped on the inspection server. It sends cny as the amount and
            // cny*5 as the virtual currency amount.
            TDGAVirtualCurrency.OnChargeRequest(orderNumber, shopData.name, cashTable.cny, ShopManager.instance.GetCurrencyCode(), cashTable.cny * 5, TSI_CHANNEL_ID);

        }
    }

    public void RecordFunnel(string funnelName)
    {
        if (GameApp.instance == null)
            return;

        // Funnel steps are recorded only in the Lobby or a Dungeon, and only once a login result
        // with a tsiID exists.
        if (GameApp.instance.gameSceneType != GameSceneType.Lobby && GameApp.instance.gameSceneType != GameSceneType.Dungeon)
            return;

        if (tsiLoginResult == null)
            return;

        if (string.IsNullOrEmpty(tsiLoginResult.tsiID))
            return;

        CallTSIDataKitStep(tsiLoginResult.tsiID, uid, GetTSIGuestNumber(), funnelName);

    }



    public bool MoonJin()
    {
        return false;
    }
    public bool GoddugiManse()
    {
        if (GameConfig.instance.isGoddugiManse != 0)
        {
            return false;
        }

        return false;
    }


    public void DisplayBulletin()
    {

        // MonoBehaviour.Invoke calls CallDisplayBulletin by name after 0.5 seconds, so that method
        // must exist on this component.
        Invoke("CallDisplayBulletin", 0.5f);

    }
    public void OnGetBuyCashAnd(string message)
    {
        PacketLockManager.instance.isAllPacketLock = false;

        // A message of "1" means the goods are not ready yet. GetBuyCash is retried after 5
        // seconds with all packets locked, while requestLateLevel counts from 0 to 5, which allows
        // six retries. The next "1" resets the counter and stops polling.
        if (message.Equals("1"))
        {
            if (requestLateLevel <= 5)
            {

                base.Invoke("GetBuyCash", 5.0f);
                Debug.Log("5秒延时请求");
                PacketLockManager.instance.isAllPacketLock = true;
                requestLateLevel++;
            }
            else
            {
                requestLateLevel = 0;
                Debug.Log("获取物品请求超时");
            }
        }
        else
        {
            // Not paid: the store transaction closes without goods.
            requestLateLevel = 0;
            InAppPurchaseManager.instance.Consume(saveShopCode, false);
        }


    }
    public void GetBuyCash()
    {

        // Releases the packet lock set before the delayed call, then requests the goods for the
        // saved shop code and order number.
        PacketLockManager.instance.isAllPacketLock = false;
        instance.ShopGetBuyCash(saveShopCode, saveOrderNumber);

    }
}
