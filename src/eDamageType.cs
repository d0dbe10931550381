/// <summary>
/// Implicit values from 0; max sits last and equals the number of kinds before it, 11.
/// </summary>
public enum eDamageType
{
    none,
    /// <summary>
    /// when Hitter attack and Receiver got Damaged.
    /// </summary>
    lp_hp,
    special,
    /// <summary>
    /// when Player and Receiver Gets damaged.
    /// </summary>
    passive_lp_hp,
    passive_special,
    passive_time_based_increase,
    passive_time_based_decrease,
    passive_spp_increase,
    passive_spp_decrease,
    game_modifier_time_based_increase,
    game_modifier_time_based_decrease,
    /// <summary>
    /// Keep max last so it stays the count of kinds.
    /// </summary>
    max
}
