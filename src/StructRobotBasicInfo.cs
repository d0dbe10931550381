/*
 * Serializable records of base robot card stats and support card settings. GetMaxAPS projects a
 * robot's top armor and power: it starts from base health and damage, adds one level-up increment
 * for each level from 2 to MaxLevel, then applies the promotion factors for ranks 1 through 5 in
 * turn.
 */
using UnityEngine;
using System;

[Serializable]
public class StructRobotBasicInfo
{
    #region public members
    public string displayName;
    public float health;
    public float damage;
    public eRobotCardTypes cardType;
    public eRobotCardName robotName = eRobotCardName.none;
    public int level = 1;

    public int MaxLevel;

    #endregion

    #region constructor
    public StructRobotBasicInfo()
    {
    }
    #endregion

    #region utility functions
    public float Stats{ 
        get { 
            return damage+health;
        } 
    }

    #endregion

    public APS GetMaxAPS () {
        APS _temp = new APS (health, damage);

        float _levelUpFac = GameCalculation.Instance.GetLevelUpMulFac (eRobotRanks.Normal, cardType);
        // With MaxLevel 1 or lower no increments are added; MaxLevel 3 adds two, armor gaining
        // health times the factor each time.
        for (int i = 2; i <= MaxLevel; i++) {
            _temp.Armor += health * _levelUpFac;
            // Power's increment also scales by a per-level damage factor.
            _temp.Power += damage * _levelUpFac* GameCalculation.Instance.GetLevelUpDamageMulFac(i);
        }

        //promote
        for (int i = 1; i < 6; i++) {
            // Rank values 1 to 5 are cast from the loop index, and the factors compound
            // multiplicatively.
            _temp.Armor = _temp.Armor * GameCalculation.Instance.GetPromotionMulFac((eRobotRanks)i, cardType);
            _temp.Power = _temp.Power * GameCalculation.Instance.GetPromotionMulFac((eRobotRanks)i, cardType);
        }

        return _temp;
    }
}
[Serializable]
public class StructSupoortCardBasicInfo {
    #region public members
    public eSupportCardType cardType;
    public eSupportCardID cardName = eSupportCardID.None;
    public float price;

    #endregion

    #region constructor
    public StructSupoortCardBasicInfo()
    {
    }
    #endregion
}
