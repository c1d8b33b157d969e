/// <summary>
/// Player0 is 0 and Opponent0 is 1 (a coin toss casts 0 or 1 to the side that moves first); Player, Ally, User and player name the player's side.
/// </summary>
public enum GameCampType : byte
{
	Player0 = 0,
	Opponent0 = 1,
	System0 = 2,
	MapObject = 3,
	MaxNum = 4,
	Invalid = 255,
	Player = Player0,
	Ally = Player0,
	User = Player0,
	player = Player0
}
