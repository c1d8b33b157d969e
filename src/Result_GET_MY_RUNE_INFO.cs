/*
 * Result holding a list of RuneInfo entries, null until filled.
 */
using System.Collections.Generic;

public class Result_GET_MY_RUNE_INFO : ResultPacket 
{
	public List<RuneInfo> runes = null;
}
