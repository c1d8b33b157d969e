public class FriendInfo
{
}
