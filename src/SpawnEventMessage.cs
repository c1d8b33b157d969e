/// <summary>
/// Byte enum numbered 0 to 15 in declaration order; the six Ready spawn entries are consecutive, 7
/// to 12, and the three Arcade entries follow at 13 to 15.
/// </summary>
public enum SpawnEventMessage : byte
{
	NoTile,
	DisableSpawn,
	HasDecoration,
	CanNotSpawn,
	ErrorSpawnCharacter,
	HasSomethingOnTile,
	SavePosition,
	ReadyFirstSpawn,
	ReadySecSpawn,
	ReadyThirdSpawm,
	ReadyFourthSpawn,
	ReadyFifthSpawn,
	ReadySixthSpawn,
	ArcadeSelectFirstPair,
	ArcadeSelectSecondPair,
	ArcadeSelectCompleteMessage
}
