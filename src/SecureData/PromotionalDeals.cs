using System;

namespace SecureData
{
	/// <summary>
	/// The promotional offer in the shop: its mode, the product it offers, whether it is the
	/// starter pack, and when it ends.
	/// </summary>
	public class PromotionalDeals
	{
		private static PromotionalDeals m_Instance;

		public static PromotionalDeals Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new PromotionalDeals();
				}
				return m_Instance;
			}
		}

		public bool isStarterPackOn;
		private ePROMOTION_MODE m_ePromoMode = ePROMOTION_MODE.none;
		private string m_strOfferProductId;
		private DateTime m_OfferEndTime = DateTime.MinValue;

		private PromotionalDeals()
		{
		}

		/// <summary>
		/// The promotion ends when its end time passes.
		/// </summary>
		public ePROMOTION_MODE getPomoMode()
		{
			if (m_ePromoMode != ePROMOTION_MODE.none && DateTime.UtcNow >= m_OfferEndTime)
			{
				m_ePromoMode = ePROMOTION_MODE.none;
			}
			return m_ePromoMode;
		}

		public string getOfferProductId()
		{
			return m_strOfferProductId;
		}

		/// <summary>
		/// Ticks left until the offer ends, 0 once it has ended.
		/// </summary>
		public long getDownTimer()
		{
			long ticks = m_OfferEndTime.Ticks - DateTime.UtcNow.Ticks;
			return ticks > 0 ? ticks : 0;
		}
	}
}
