namespace SecureData
{
	/// <summary>
	/// Whether a promotional deal is running: celibratory_promo while the offer shows in the shop.
	/// </summary>
	public enum ePROMOTION_MODE
	{
		none = 0,
		celibratory_promo,
	}
}
