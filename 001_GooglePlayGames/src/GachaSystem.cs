using System;

/// <summary>
/// Random pack contents: which cards, coins and energy a gacha pack gives when opened.
/// </summary>
public class GachaSystem
{
	private static GachaSystem m_Instance;

	public static GachaSystem Instance
	{
		get
		{
			if (m_Instance == null)
			{
				m_Instance = new GachaSystem();
			}
			return m_Instance;
		}
	}

	private GachaSystem()
	{
	}

	public SecureData.StructPackInfo GetGachaItems(ePackCardID packId, ePurchaseType purchaseType)
	{
		throw new NotImplementedException("J13");
	}
}
