/// <summary>
/// Random pack contents: which cards, coins and energy a gacha pack gives when opened. The items a
/// pack lists in PackData/pack_info.txt are its candidates; opening it draws as many items as it
/// lists, each one of the candidates at random.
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
		SecureData.StructPackInfo candidates = GameProgressionController.Instance.GetPackCardBasicInfo(packId);
		SecureData.StructPackInfo packInfo = new SecureData.StructPackInfo();
		packInfo.packId = packId;
		int count = candidates.m_objPackContentsList.Count;
		for (int i = 0; i < count; i++)
		{
			packInfo.m_objPackContentsList.Add(candidates.m_objPackContentsList[UnityEngine.Random.Range(0, count)]);
		}
		return packInfo;
	}
}
