/// <summary>
/// What every part of a character follows: the game's and the turns' steps, told to each part in
/// the same order.
/// </summary>
public interface IBasicDataContainer
{
	void StartGame();
	void GameOver();
	void StartCampTurn();
	void EndCampTurn();
	void StartTurn();
	void ClearTurn();
	void EndTurn();
	void StartSystemTurn();
	void Update();
	void ResumeGame();
}
