/*
 * Per-rune disassembly reward record that mirrors DisassemblyRewardResult field for field. It
 * holds the rune's id, enchant count, inventory position and rewards.
 */
using UnityEngine;

public class RuneDisassemblyRewardResult
{
    public int Rune_id;
    public int Rune_enchant_count;
    public bool isTranscend;
    public Vector3 position_inventory;
    public int reward_gold;
    public int smelt_item_id;
    public int smelt_item_count;
    public int convert_item_id;
    public int convert_item_count;
    public bool is_jackpot;
}
