/*
 * Holds one robot card's identity, combat stats and special-power data. The two-argument
 * constructor creates the SpecialPower and boosted-stat objects, then optionally calls
 * ReadRobotCardData. That method parses a comma-separated text file keyed by the robot name into
 * the fields, and its "Base" line creates the base and current armor/power (APS) objects that the
 * stat methods work on. Level, rank, promotions and special-power unlocks are then changed from
 * outside through properties and UpdateSpecialPowerLevel. CurrentAPS recomputes the effective
 * stats on every read: the current stats, plus an equalize bonus when that mode is active, plus
 * support-card boost percentages.
 */
namespace SecureData
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using I2.Loc;
    using CodeStage.AntiCheat.ObscuredTypes;
    using UnityEngine;

    /// <summary>
    /// this class is representing robot card and its associated functionality.
    /// </summary>
    public class RobotCardInfo
    {
        /*============================================================
        * CLASS : FIELDS
        *==========================================================*/
        #region PRIVATE_MEMBERS
        protected string m_strRobotName;
        /// <summary>
        /// Holds a localization key rather than display text; RobotDisplayName resolves it through
        /// ScriptLocalization.
        /// </summary>
        protected string m_strDisplayName;
        protected eRobotRanks m_eRobotRank;
        protected RobotHitReachType m_eRobotHitReach;
        protected eRobotBehavior m_eRobotBehavior;
        protected eRobotSoundType m_eRoboSoundtype = eRobotSoundType.None;
        /// <summary>
        /// ObscuredInt comes from the anti-cheat library and keeps these counters obscured in
        /// memory; the int properties convert to and from it implicitly.
        /// </summary>
        protected ObscuredInt m_iNoOfPromotionsDone;
        protected ObscuredInt m_iCurrentLevel;
        protected ObscuredInt m_iMaxLevel;
        /// <summary>
        /// Base stats as read from the file; the next field holds the current stats, which upgrades
        /// change while base stays as read.
        /// </summary>
        protected APS m_objBaseAPS;
        protected APS m_objAPS;
        /// <summary>
        /// Holds the support-card bonus amounts computed by the most recent modifyBoostAps call.
        /// </summary>
        protected APS m_objBoostedAPS;
        protected APS m_objMaxAPS;
        protected eRobotCardTypes m_eRobotCardType;        
        #endregion
        #region PUBLIC_MEMBERS
        public SpecialPower m_objSpecialPower;
        public eRobotCardName m_eRobotName;
        protected RobotType m_eRobotType;
        public List<SPMoveUpgradeCost> m_SPMoveUpgradeCost = new List<SPMoveUpgradeCost>();
        public AITaggingController.AI_Type m_tagTypeInitial;
        public AITaggingController.AI_Type m_tagTypeAfter;
        public float m_fInnerRadious;
        public float m_fOuterRadious;
        public float m_fRobotHeight;
        public bool bPassiveSkillIconVisible;
        #endregion

        /*============================================================
        * CLASS : CONSTRUCTORS
        *==========================================================*/
        #region CONSTRUCTORS
        public RobotCardInfo()
        {
        }

        /// <summary>
        /// SpecialPower must exist before ReadRobotCardData runs, because the "Base" line sets its
        /// unlock level and the closing loop adds descriptions to it. When loadDataFromFile is
        /// false, base and current APS stay null, so SetInitialAPS does nothing until they are set.
        /// </summary>
        public RobotCardInfo(string name, bool loadDataFromFile)
        {
            m_strRobotName = name;
            m_objSpecialPower = new SpecialPower(m_strRobotName);
            m_objBoostedAPS = new APS();
            if (loadDataFromFile)
            {
                this.ReadRobotCardData(m_strRobotName);
            }
        }

        #endregion  
        /*============================================================
         * CLASS : PROPERTIES
         *==========================================================*/
        #region PROPERTIES

        public string RobotDisplayName
        {
            get
            {
                return ScriptLocalization.Get(m_strDisplayName);
            }
        }
        public void SetInitialAPS(APS initial_aps)
        {
            // Only acts once both base and current APS exist, which normally means a "Base" line
            // has been read. It applies the same armor and power to both.
            if (initial_aps != null && m_objBaseAPS != null && m_objAPS != null)
            {
                m_objBaseAPS.UpdateHealthAndDamage(initial_aps.Armor, initial_aps.Power);
                m_objAPS.UpdateHealthAndDamage(initial_aps.Armor, initial_aps.Power);
                Utility.DEBUG_LOG("### DES SetInitialAPS " + m_eRobotName, "#FFFFFF");
                Utility.DEBUG_LOG("### DES SetInitialAPS BaseAPS Armor" + BaseAPS.Armor + " Power " + BaseAPS.Power, "#FFFFFF");
                Utility.DEBUG_LOG("### DES SetInitialAPS CurrentAPS Armor" + CurrentAPS.Armor + " Power " + CurrentAPS.Power, "#FFFFFF");
            }
        }

        public void UpdateSpecialPowerLevel()
        {
            // Tries tier 2 and then tier 1, stopping at the first tier that is above the current
            // MaxSPUnlockLevel and whose unlock level the card has reached, so the highest
            // eligible tier wins. Example: current tier 0, unlock levels 5 and 10, level 7: tier 2
            // fails (7 < 10) and tier 1 is set. This never lowers the tier.
            for (int i = 2; i > 0; i--)
            {
                if ((int)(this.m_objSpecialPower.MaxSPUnlockLevel) < i && (int)this.m_iCurrentLevel >= GameCalculation.Instance.GetUnlockLevel((eSpecialPowerType)i, this.RobotCardType))
                {
                    m_objSpecialPower.MaxSPUnlockLevel = (eSpecialPowerType)(i);
                    break;
                }
            }
        }

        public string RobotName
        {
            get { return m_strRobotName; }
            set { m_strRobotName = value; }
        }

        public eRobotSoundType RobotSoundType
        {
            get { return m_eRoboSoundtype; }
            set { m_eRoboSoundtype = value; }
        }

        public RobotType Type
        {
            get { return m_eRobotType; }
            set { m_eRobotType = value; }
        }

        public RobotHitReachType HitReach
        {
            get { return m_eRobotHitReach; }
        }

        public eRobotBehavior RobotBehavior
        {
            get { return m_eRobotBehavior; }
        }

        public eRobotRanks RobotRank
        {
            get { return m_eRobotRank; }
            set
            {
                // Ranks outside 0 to 5 are dropped silently, and the previous rank is kept.
                if ((int)value < 6 && (int)value >= 0)
                {
                    m_eRobotRank = value;
                }
            }
        }

        //reqyired to track count of promotions done for ui purpose.
        public int NoOfPromotionsDone
        {
            set { m_iNoOfPromotionsDone = value; }
            get { return m_iNoOfPromotionsDone; }
        }

        public int CurrentLevel
        {
            set { m_iCurrentLevel = value; }
            get { return m_iCurrentLevel; }
        }

        public eRobotCardTypes RobotCardType
        {
            get { return m_eRobotCardType; }
            set { m_eRobotCardType = value; }
        }

        public APS CurrentAPS
        {
            get
            {
                // Recomputes newAps on every read and returns that same shared instance, so a
                // reference kept from an earlier read changes on the next read.
                modifyBoostAps();
                return newAps;
            }
        }

        private APS newAps = new APS();
        private APS equalizeAps = new APS();
        /// <summary>
        /// Exposes the shared equalize bonus instance, so callers change the bonus through the
        /// returned reference.
        /// </summary>
        public APS EqualizedAPS
        {
            get
            {
                return equalizeAps;
            }
        }
        public int MaxlevelUp { get { return m_iMaxLevel; } }
      
        public void modifyBoostAps()
        {
            // In equalize mode the bonus is added before boosting, so the boost percentage applies
            // to it too. Example: armor 100, equalize 20, health boost 0.1 gives 120 + 12 = 132;
            // without equalize, 100 + 10 = 110. Power is handled the same way.
            if (GameProgressionController.Instance.IsEqualizeActive == true)
            {
                newAps.Armor = m_objAPS.Armor + equalizeAps.Armor;
                newAps.Power = m_objAPS.Power + equalizeAps.Power;

                m_objBoostedAPS.Armor = SupportCardInfo.Instance.GetBoostPercentageForRobot(m_eRobotName, eSupportCardType.Health) * newAps.Armor;
                m_objBoostedAPS.Power = SupportCardInfo.Instance.GetBoostPercentageForRobot(m_eRobotName, eSupportCardType.Damage) * newAps.Power;

                newAps.Armor = newAps.Armor + m_objBoostedAPS.Armor;
                newAps.Power = newAps.Power + m_objBoostedAPS.Power;
            }
            else
            {
                newAps.Armor = m_objAPS.Armor;
                newAps.Power = m_objAPS.Power;

                m_objBoostedAPS.Armor = SupportCardInfo.Instance.GetBoostPercentageForRobot(m_eRobotName, eSupportCardType.Health) * newAps.Armor;
                m_objBoostedAPS.Power = SupportCardInfo.Instance.GetBoostPercentageForRobot(m_eRobotName, eSupportCardType.Damage) * newAps.Power;

                newAps.Armor = newAps.Armor + m_objBoostedAPS.Armor;
                newAps.Power = newAps.Power + m_objBoostedAPS.Power;
            }
        }

        public APS BaseAPS
        {
            get { return m_objBaseAPS; }
        }

        #endregion

        /*============================================================
         * CLASS : METHODS
         *==========================================================*/
        #region HELPER_FUNCTIONS

        public void ReadRobotCardData(string RobotName)
        {
            float baseArmor, basePower;
            // Reading stops at an "#EOF" line and skips blank lines. Each line is split on commas,
            // with the first field as the key, and unknown keys are ignored. An unknown enum name
            // makes Enum.Parse throw, a malformed number makes Convert throw, and too few fields
            // cause an index error.
            string[] filedetails = Utility.GetFileData("robot_info/robotinfo_" + RobotName + ".txt", true);
            foreach (string line in filedetails)
            {
                if (line.Trim() == "#EOF")
                    break;

                if (line.Trim() == string.Empty)
                    continue;

                string[] dictValues = line.Split(',');
                switch (dictValues[0].Trim())
                {
                    case "RobotName":
                        m_strRobotName = dictValues[1].Trim();
                        // Sets both the string name and the enum; the value must match an
                        // eRobotCardName member name exactly.
                        m_eRobotName = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), m_strRobotName);
                        break;
                    case "DisplayName":
                        // The value on this line is ignored. The key is built from whatever robot
                        // name is set at this point, so a RobotName line must come earlier for the
                        // file's name to be used.
                        m_strDisplayName = m_strRobotName + "_name";
                        break;
                    case "Rank":
                        m_eRobotRank = (eRobotRanks)Enum.Parse(typeof(eRobotRanks), dictValues[1].Trim());
                        break;
                    case "Level":
                        m_iCurrentLevel = Convert.ToInt32(dictValues[1].Trim());
                        break;
                    case "Hit-Reach":
                        m_eRobotHitReach = (RobotHitReachType)Enum.Parse(typeof(RobotHitReachType), dictValues[1].Trim());
                        break;

                    case "Behavior":
                        m_eRobotBehavior = (eRobotBehavior)Enum.Parse(typeof(eRobotBehavior), dictValues[1].Trim());
                        break;

                    // The "RobotType" key fills the sound type, not m_eRobotType.
                    case "RobotType":
                        m_eRoboSoundtype = (eRobotSoundType)Enum.Parse(typeof(eRobotSoundType), dictValues[1].Trim());
                        break;

                    case "CardType":
                        m_eRobotCardType = (eRobotCardTypes)Enum.Parse(typeof(eRobotCardTypes), dictValues[1].Trim());
                        break;

                    case "Capsule":
                        // The capsule fields are ordered inner radius, height, outer radius.
                        // Invariant culture makes '.' the decimal separator whatever the device
                        // locale.
                        m_fInnerRadious = Convert.ToSingle(dictValues[1].Trim(), CultureInfo.InvariantCulture);
                        m_fRobotHeight = Convert.ToSingle(dictValues[2].Trim(), CultureInfo.InvariantCulture);
                        m_fOuterRadious = Convert.ToSingle(dictValues[3].Trim(), CultureInfo.InvariantCulture);
                        break;

                    case "Base":
                        // An empty armor or power field counts as 0.
                        if (dictValues[1].Trim().Length == 0)
                        {
                            baseArmor = 0.0f;
                        }
                        else
                        {
                            baseArmor = Convert.ToSingle(dictValues[1].Trim(), CultureInfo.InvariantCulture);
                        }

                        if (dictValues[2].Trim().Length == 0)
                        {
                            basePower = 0.0f;
                        }
                        else
                        {
                            basePower = Convert.ToSingle(dictValues[2].Trim(), CultureInfo.InvariantCulture);
                        }

                        m_objBaseAPS = new APS(baseArmor, basePower);
                        // Current APS starts as a separate object equal to base, so later upgrades
                        // to current leave base untouched.
                        m_objAPS = new APS(m_objBaseAPS.Armor, m_objBaseAPS.Power);
                        // A "Base" line resets the special-power unlock tier to SP_1.
                        m_objSpecialPower.MaxSPUnlockLevel = eSpecialPowerType.SP_1;
                        break;

                    case "PassiveSkillIcon":
                        if (dictValues[1] != null)
                        {
                            // Only the exact trimmed text "Yes" makes the icon visible; any other
                            // value, including "yes", hides it.
                            bPassiveSkillIconVisible = ((dictValues[1].Trim() == "Yes") ? true : false);
                        }
                        break;

                    case "MaxLevel":
                        if (dictValues[1] != null)
                        {
                            m_iMaxLevel = Convert.ToInt32(dictValues[1].Trim());
                            // GetMaxAPS receives this card, so it sees only the fields set by
                            // lines read before this one.
                            m_objMaxAPS = GameCalculation.Instance.GetMaxAPS(this);
                        }
                        break;
                        
                    case "SP1_upgradeCost":
                    case "SP2_upgradeCost":
                    case "SP3_upgradeCost":
                        SPMoveUpgradeCost objFare = new SPMoveUpgradeCost();
                        // Each cost line needs eleven fields after its key: ten "digipoints-gold"
                        // pairs and a discount text. For example, "5-100" gives 5 digi points and
                        // 100 gold for that step. Entries are appended in file order whatever the
                        // SP number in the key.
                        for (int fDigiPoint = 0; fDigiPoint < 10; fDigiPoint++)
                        {
                            string[] strSubsections = dictValues[fDigiPoint + 1].Trim().Split('-');

                            objFare.m_iDigiPoint[fDigiPoint] = Convert.ToInt32(strSubsections[0]);
                            objFare.m_iGold[fDigiPoint] = Convert.ToInt32(strSubsections[1]);
                        }
                        objFare.m_fDiscount = dictValues[11].Trim();
                        
                        m_SPMoveUpgradeCost.Add(objFare);
                        break;
                }
            }

            // For adding the SP1, SP2, SP3 description for each robot
            for (int i = 0; i < 3; i++)
            {
                string keyText = null, descText = null;
                eSpecialPowerType eSpType = (eSpecialPowerType)(i);

                keyText = m_eRobotName + "_" + eSpType + "_text";
                descText = ScriptLocalization.Get(keyText);
                m_objSpecialPower.AddData(eSpType, 1, descText);
            }
        }

        public void Print()
        {
            Debug.Log("==================================Start==========================");
            Debug.Log("RobotName : " + m_strRobotName);
            Debug.Log("Rank : " + m_eRobotRank);
            Debug.Log("Level : " + m_iCurrentLevel);
            Debug.Log("Hit-Reach : " + m_eRobotHitReach);
            Debug.Log("Behavior : " + m_eRobotBehavior);
            Debug.Log("CardType  : " + m_eRobotCardType);
            Debug.Log("Base : " + m_objBaseAPS.Armor + " " + m_objBaseAPS.Power);
            Debug.Log("Current : " + m_objAPS.Armor + " " + m_objAPS.Power);
            m_objSpecialPower.PrintData();
            Debug.Log("==================================End==========================");
        }

        /// <summary>
        /// The health and damage methods change only the current stats, and the support boost is
        /// reapplied on the next CurrentAPS read. The percentage variants multiply, so a factor of
        /// 1.1 turns armor 100 into 110.
        /// </summary>
        public void UpdateRobotHealth(float value)
        {
            m_objAPS.Armor += value;
        }

        public void UpdateRobotDamage(float value)
        {
            m_objAPS.Power += value;
        }

        public void UpdateRobotHealthByPercentage(float factor)
        {
            m_objAPS.Armor = m_objAPS.Armor * factor;
        }

        public void UpdateRobotDamageByPercentage(float factor)
        {
            m_objAPS.Power = m_objAPS.Power * factor;
        }

        public bool isMaxLevelReach()
        {
            // Also true when the level is above the maximum, and while the maximum is still 0
            // because no MaxLevel line has been read.
            if (this.CurrentLevel >= this.MaxlevelUp)
            {
                return true;
            }
            return false;
        }

        public APS MaxAPs
        {
            get { return m_objMaxAPS; }
        }
        #endregion


        /// <summary>
        /// One entry per step, with the same index in both arrays; the discount is kept as raw
        /// text.
        /// </summary>
        public class SPMoveUpgradeCost
        {
            public int[] m_iDigiPoint = new int[10];
            public int[] m_iGold = new int[10];
            public string m_fDiscount;
        }
    }
}
