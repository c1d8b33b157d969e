/*
 * Result holding a list of recommendation strings, null until filled.
 */
using System.Collections.Generic;

public class Result_DUNGEON_RECOM_INFO : ResultPacket 
{
	public List<string> recom_list = null;
}
