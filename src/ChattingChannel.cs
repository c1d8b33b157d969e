/// <summary>
/// Chat channel numbers: lords under level 20 go to the newbie channel, numbered after the
/// common ones.
/// </summary>
public enum ChattingChannel
{
	NewbieChannel = 1000,
}
