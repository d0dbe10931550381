/// <summary>
/// Implicit values run 0 to 3, so Level_0 is the default of this enum.
/// </summary>
public enum eDamageLevel
{
    Level_0, // Does not get hit
    Level_1, // Minor hit
    Level_2, // Good hit
    Level_3, // Big hit
    
}
