using UnityEngine;

public class PVPMatchingTabPage : PVPSubTabPage
{
}
