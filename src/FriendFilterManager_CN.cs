/*
 * Empty subclass of FriendFilterManager that adds no members.
 */
using UnityEngine;
public class FriendFilterManager_CN : FriendFilterManager { }
