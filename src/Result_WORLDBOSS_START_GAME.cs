using Ionic.Zlib;

public class Result_WORLDBOSS_START_GAME: Result_START_GAME
{
	/// <summary>
	/// A long here, unlike the int bonus_limit in the guild raid start reply.
	/// </summary>
	public long bonus_limit = 0;													// 현재 레벨에서의 최대 보상계수(클라이언트가 치팅하기 어려운게 아니라서... 일단 서버에서 계산)
	public int[] trophy_update_arr = null;
}
