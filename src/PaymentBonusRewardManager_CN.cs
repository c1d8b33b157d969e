/*
 * Adds nothing to PaymentBonusRewardManager, so every member it has comes from the base class.
 */
using pumpkin.db;
using pumpkin.db.ex;
using UnityEngine;

public class PaymentBonusRewardManager_CN : PaymentBonusRewardManager
{
}
