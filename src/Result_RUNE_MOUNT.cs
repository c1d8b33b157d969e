/*
 * Result with lord info, a rune list and permanent achievement entries.
 */
using System.Collections.Generic;

public class Result_RUNE_MOUNT: ResultPacket
{
	public LordInfo						lord_info = null;
	public List<RuneInfo>				runes = null;
	public List<PermanentAchieve>		permanent_achieve_arr = null;	// 영구 업적 리스트(변경된 업적만)
}
