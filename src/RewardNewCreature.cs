/*
 * Plain record of a creature reward: its instance id, the inventory monster data and a new-profile
 * flag.
 */
using UnityEngine;

public class RewardNewCreature
{
    private long _instanceID;
    public long instanceID { get { return _instanceID; } set { _instanceID = value; } }
    private InventoryMonsterData _invenMonster;
    public InventoryMonsterData invenMonster { get { return _invenMonster; } set { _invenMonster = value; } }
    private bool _isNewProfile;
    public bool isNewProfile { get { return _isNewProfile; } set { _isNewProfile = value; } }
}
