using System.Collections.Generic;

public class Result_REQ_MONTHLY_DELIVERY: ResultPacket
{
	/// <summary>
	/// Defaults to 0. delivery_list also starts null rather than empty, so check both before use.
	/// </summary>
	public int remain_count = 0;// 남은 쿠쿠상자 갯수
	public string monthly_start_date = null;// 초차 보급 쿠쿠상자 수령 일
	public bool rev_mail = false;
	public List<CooCooGift> delivery_list = null;//우편 배달 목록 
}
