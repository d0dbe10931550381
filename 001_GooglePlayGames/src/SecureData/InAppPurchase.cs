using System;

namespace SecureData
{
	/// <summary>
	/// Buying and selling shop items: shows the purchase or sell popup for a product and announces
	/// the result. Gold and digi point prices are paid from the wallet; real-money products go to
	/// the store.
	/// </summary>
	public class InAppPurchase
	{
		public static event Action<string, ePurchaseType> purchaseSuccessfull;
		public static event Action<string> purchaseFailed;
		public static event Action<string> sellSuccessfull;

		private static InAppPurchase m_Instance;

		public static InAppPurchase Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new InAppPurchase();
				}
				return m_Instance;
			}
		}

		private InAppPurchase()
		{
		}

		/// <summary>
		/// Asks to buy the product: with gold or digi points when the purchase type names one,
		/// else with either (left gold, right digi). A store product, or a purchase of type INAPP,
		/// goes to the store, which answers unpaid.
		/// </summary>
		public void ShowProductPurchasePopup(string productId, ePurchaseType purchaseType = ePurchaseType.NONE, PlayerRobotCardInfo cardInfo = null, int index = 0, string title = null, string message = null, bool isOneTimeDeal = false, string payload = null)
		{
			ShopData.ShopItemData item = ShopData.Instance.GetItemData(productId);
			if (item == null || item.m_ePurchaseType == ePurchaseType.INAPP || purchaseType == ePurchaseType.INAPP)
			{
				Failed(productId);
				return;
			}
			ePurchaseType[] types = (purchaseType == ePurchaseType.GOLD_POINTS || purchaseType == ePurchaseType.DIGI_POINTS)
				? new ePurchaseType[] { purchaseType }
				: new ePurchaseType[] { ePurchaseType.GOLD_POINTS, ePurchaseType.DIGI_POINTS };
			string[] prices = Array.ConvertAll(types, t => (t == ePurchaseType.GOLD_POINTS ? Globals.sym_gold_coin : Globals.sym_silver_coin) + GetPrice(item, t));
			PopUpController.ButtonStates[] states = Array.ConvertAll(types, t => PopUpController.ButtonStates.HIGHLIGHTED);
			PopUpController.Instance.ShowMsgPopUp((types.Length == 1) ? PopUpController.ButtonMode.WITH_CENTER_BUTTON : PopUpController.ButtonMode.WITH_LEFT_RIGHT_BUTTON,
				title ?? item.m_PackageDisplayName, message ?? string.Empty, true, prices, states, (pressed, type) =>
			{
				if (pressed == PopUpController.ButtonType.CENTER || pressed == PopUpController.ButtonType.LEFT)
				{
					Buy(item, types[0]);
				}
				else if (pressed == PopUpController.ButtonType.RIGHT && types.Length > 1)
				{
					Buy(item, types[1]);
				}
				else
				{
					Failed(productId);
				}
			});
		}

		/// <summary>
		/// Asks to sell one owned card of the product for its sell price in gold points; the
		/// listeners of sellSuccessfull take the card.
		/// </summary>
		public void ShowProductSellPopup(string productId)
		{
			ShopData.ShopItemData item = ShopData.Instance.GetItemData(productId);
			if (item == null || !PlayerGameData.Instance.IsCardOwned(item.m_ProductCategory, item.m_ItemName))
			{
				return;
			}
			PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, item.m_PackageDisplayName, string.Empty, true,
				new string[] { Globals.sym_gold_coin + item.m_SellPriceInCoins }, new PopUpController.ButtonStates[] { PopUpController.ButtonStates.HIGHLIGHTED }, (pressed, type) =>
			{
				if (pressed == PopUpController.ButtonType.CENTER)
				{
					PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(item.m_SellPriceInCoins, ePurchaseType.GOLD_POINTS, eProcessType.SOLD_EARNED);
					if (sellSuccessfull != null)
					{
						sellSuccessfull(productId);
					}
				}
			});
		}

		/// <summary>
		/// Grants a product without the purchase popup; false when the product is unknown.
		/// </summary>
		public bool UnlockProduct(string productId, ePurchaseType purchaseType)
		{
			ShopData.ShopItemData item = ShopData.Instance.GetItemData(productId);
			if (item == null || !Grant(item))
			{
				return false;
			}
			Succeeded(productId, purchaseType);
			return true;
		}

		/// <summary>
		/// Gold price, or the digi price less its discount percentage.
		/// </summary>
		private static int GetPrice(ShopData.ShopItemData item, ePurchaseType purchaseType)
		{
			if (purchaseType == ePurchaseType.GOLD_POINTS)
			{
				return item.m_PriceInCoins;
			}
			return (int)item.m_PriceInGrindCoins * (100 - (int)item.m_DiscountInGrindCoins) / 100;
		}

		private void Buy(ShopData.ShopItemData item, ePurchaseType purchaseType)
		{
			if (!PlayerGameData.Instance.m_Wallet.DecreaseCoinsByValue(GetPrice(item, purchaseType), purchaseType, eProcessType.PURCHASED))
			{
				Failed(item.m_ProductID);
				return;
			}
			Grant(item);
			Succeeded(item.m_ProductID, purchaseType);
		}

		/// <summary>
		/// Adds the product's quantity (at least one) to what the player owns; a synergy pack gives
		/// the synergy and its robots' cards.
		/// </summary>
		private bool Grant(ShopData.ShopItemData item)
		{
			int quantity = Math.Max(1, (int)item.m_iQuantity);
			switch (item.m_ProductCategory)
			{
				case eProductCategory.GOLD_POINTS:
				case eProductCategory.FREE_GOLD:
					return PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(quantity, ePurchaseType.GOLD_POINTS, eProcessType.PURCHASED);
				case eProductCategory.DIGI_POINTS:
					return PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(quantity, ePurchaseType.DIGI_POINTS, eProcessType.PURCHASED);
				case eProductCategory.ENERGY:
				case eProductCategory.FREE_ENERGY:
					return PlayerGameData.Instance.m_Wallet.IncreaseEnergyUnitsByValue(quantity, eProcessType.PURCHASED);
				case eProductCategory.SYNERGY_PACK:
					SkillInfo skill = PassiveSkills.Instance.GetSkillInfo((ePassiveSkills)Enum.Parse(typeof(ePassiveSkills), item.m_ItemName));
					if (skill == null || skill.robotList == null)
					{
						return false;
					}
					if (!PlayerGameData.Instance.OwnedSynergyList.Contains(skill.skill))
					{
						PlayerGameData.Instance.OwnedSynergyList.Add(skill.skill);
					}
					foreach (eRobotCardName robot in skill.robotList)
					{
						PlayerGameData.Instance.IncreaseRobotCardByValue(robot, quantity);
					}
					return true;
			}
			return ChangeCardCount(item, quantity);
		}

		private static bool ChangeCardCount(ShopData.ShopItemData item, int change)
		{
			PlayerGameData data = PlayerGameData.Instance;
			switch (item.m_ProductCategory)
			{
				case eProductCategory.ROBOT_CARD:
					eRobotCardName robot = (eRobotCardName)Enum.Parse(typeof(eRobotCardName), item.m_ItemName);
					return (change > 0) ? Increased(() => data.IncreaseRobotCardByValue(robot, change)) : data.DecreaseRobotCardByValue(robot, -change);
				case eProductCategory.SUPPORT_CARD:
					eSupportCardID support = (eSupportCardID)Enum.Parse(typeof(eSupportCardID), item.m_ItemName);
					return (change > 0) ? Increased(() => data.IncreaseSupportCardByValue(support, change)) : data.DecreaseSupportCardByValue(support, -change);
				case eProductCategory.BUFF:
					eBuffs buff = (eBuffs)Enum.Parse(typeof(eBuffs), item.m_ItemName);
					return (change > 0) ? Increased(() => data.IncreaseBuffCardByValue(buff, change)) : data.DecreaseBuffCardByValue(buff, -change);
			}
			return false;
		}

		private static bool Increased(Action increase)
		{
			increase();
			return true;
		}

		private void Succeeded(string productId, ePurchaseType purchaseType)
		{
			if (purchaseSuccessfull != null)
			{
				purchaseSuccessfull(productId, purchaseType);
			}
		}

		private void Failed(string productId)
		{
			if (purchaseFailed != null)
			{
				purchaseFailed(productId);
			}
		}
	}
}
