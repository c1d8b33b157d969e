/*
 * Adds no members to SmeltExchangeTableManager; all behaviour comes from that base class.
 */
using UnityEngine;

public class SmeltExchangeTableManager_CN : SmeltExchangeTableManager
{
}
