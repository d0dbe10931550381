/// <summary>
/// The shop screen's name for SecureData.ePROMOTION_MODE: SHOW is the mode in which promo packs show.
/// </summary>
public static class ePromotionalMode
{
	public const SecureData.ePROMOTION_MODE SHOW = SecureData.ePROMOTION_MODE.celibratory_promo;
}
