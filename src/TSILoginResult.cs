/*
 * Plain holder for four login-result strings, with no behaviour.
 */
using UnityEngine;
using System.Security.Cryptography;
using GameMessage;

public class TSILoginResult
{
    public string loginType;
    public string tsiID;
    public string hongCheck;
    public string sign;

}
