using System;
using System.Collections.Generic;
using Billing;
using I2.Loc;
using UnityEngine;

namespace SecureData
{
	/// <summary>
	/// Buying and selling shop items: shows the purchase or sell popup for a product and announces
	/// the result. Gold and digi point prices are paid from the wallet; real-money products go to
	/// the store billing (Billing.StoreBilling).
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
		/// Shows the purchase popup for the product. A purchase type of NONE offers the item's own:
		/// its store price, or its gold and digi point prices that are set (left gold, right digi);
		/// a special power upgrade of a card offers gold for all levels up to the top or digi
		/// points for the next one, at the card's costs. Gold and digi points are paid from the
		/// wallet; a store price goes to the store billing. A special power's unlock, a synergy pack
		/// and a custom pack show in the popups made for them; a special power at its top level
		/// shows its upgrade complete popup instead.
		/// </summary>
		public void ShowProductPurchasePopup(string productId, ePurchaseType purchaseType = ePurchaseType.NONE, PlayerRobotCardInfo cardInfo = null, int index = 0, string title = null, string message = null, bool isOneTimeDeal = false, string payload = null)
		{
			ShopData.ShopItemData item = ShopData.Instance.GetItemData(productId);
			if (item == null)
			{
				Failed(productId);
				return;
			}
			ePurchaseType[] types = GetPurchaseTypes(item, purchaseType);
			string[] buttonText = Array.ConvertAll(types, t => ScriptLocalization.Get("buy_text").ToUpper());
			PopUpController.ButtonStates[] states = Array.ConvertAll(types, t => PopUpController.ButtonStates.HIGHLIGHTED);
			PopUpController.ButtonMode mode = (types.Length == 1) ? PopUpController.ButtonMode.WITH_CENTER_BUTTON : PopUpController.ButtonMode.WITH_LEFT_RIGHT_BUTTON;
			PopUpController.OnPopUpButtonPressed onPressed = (pressed, type) =>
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
			};
			if (item.m_ProductCategory == eProductCategory.SP_UPGRADE && cardInfo != null)
			{
				Transform card = Globals.InstantiateBasicRobotCard(cardInfo.m_eRobotName, null, eCardType.POPUP, false).transform;
				if (cardInfo.m_objSpecialPower.SpecialPowerInfoList[index].DamageLevel >= 10)
				{
					PopUpController.Instance.ShowSpUpgradeCompletePopUp(PopUpController.ButtonMode.WITHOUT_BUTTONS, card, cardInfo, index, productId, payload);
				}
				else
				{
					PopUpController.Instance.ShowSpUpgradePurchasePopUp(mode, message, Array.ConvertAll(types, t => (int)t), buttonText, states, card, productId, payload, cardInfo, index, onPressed);
				}
			}
			else if (item.m_ProductCategory == eProductCategory.SP_UNLOCK && cardInfo != null)
			{
				Transform card = Globals.InstantiateBasicRobotCard(cardInfo.m_eRobotName, null, eCardType.POPUP, false).transform;
				string term = cardInfo.m_eRobotName + "_sp" + (index + 1);
				PopUpController.Instance.ShowSpUnlockPopUp(mode, ScriptLocalization.Get(term + "_title"), ScriptLocalization.Get(term + "_text"), null, Array.ConvertAll(types, t => (int)t), buttonText, states, card, productId, GetPrices(item, types), onPressed);
			}
			else if (item.m_ProductCategory == eProductCategory.SYNERGY_PACK)
			{
				PopUpController.Instance.ShowSynergyBuyPopup(mode, title ?? ScriptLocalization.Get(item.m_PackageDisplayName), message ?? string.Empty, null, Array.ConvertAll(types, t => (int)t), buttonText, states, CreateImage(item), productId, GetPrices(item, types), onPressed);
			}
			else if (item.m_ProductCategory == eProductCategory.PACK_DATA && !item.m_ItemName.Contains("GACHA_PACK"))
			{
				PopUpController.Instance.ShowCustomPackPurchasePopUp(mode, title ?? ScriptLocalization.Get(item.m_PackageDisplayName), message ?? string.Empty, null, Array.ConvertAll(types, t => (int)t), buttonText, states, CreateImage(item), productId, onPressed);
			}
			else
			{
				PopUpController.Instance.ShowPurchasePopUp(mode, title ?? ScriptLocalization.Get(item.m_PackageDisplayName), message ?? string.Empty, null, Array.ConvertAll(types, t => (int)t), buttonText, states, CreateImage(item), productId, onPressed);
				if (item.m_ProductCategory == eProductCategory.ROBOT_CARD)
				{
					PopUpController.Instance.ShowRankUpDetails(cardInfo);
				}
			}
			if (isOneTimeDeal)
			{
				PopUpController.Instance.ShowOneTimeDealTag();
			}
		}

		private static ePurchaseType[] GetPurchaseTypes(ShopData.ShopItemData item, ePurchaseType purchaseType)
		{
			if (purchaseType != ePurchaseType.NONE)
			{
				return new ePurchaseType[] { purchaseType };
			}
			if (item.m_ProductCategory == eProductCategory.SP_UPGRADE && !item.m_ProductID.Contains("full"))
			{
				return new ePurchaseType[] { ePurchaseType.GOLD_POINTS, ePurchaseType.DIGI_POINTS };
			}
			if (item.m_ePurchaseType == ePurchaseType.GOLD_POINTS || item.m_ePurchaseType == ePurchaseType.DIGI_POINTS)
			{
				List<ePurchaseType> types = new List<ePurchaseType>();
				if (item.m_PriceInCoins > 0)
				{
					types.Add(ePurchaseType.GOLD_POINTS);
				}
				if (item.m_PriceInGrindCoins > 0)
				{
					types.Add(ePurchaseType.DIGI_POINTS);
				}
				if (types.Count > 0)
				{
					return types.ToArray();
				}
			}
			return new ePurchaseType[] { item.m_ePurchaseType };
		}

		/// <summary>
		/// Each way to pay as the popups that take price structures show it: the store price, or the
		/// gold or digi point price with the price before its discount.
		/// </summary>
		private static PriceStructure[] GetPrices(ShopData.ShopItemData item, ePurchaseType[] types)
		{
			return Array.ConvertAll(types, type =>
			{
				PriceStructure price = new PriceStructure();
				price.picedIn = type;
				if (type == ePurchaseType.INAPP)
				{
					ShopData.Instance.m_InappProductList.TryGetValue(item.m_ProductID, out price.originalPrice);
					return price;
				}
				string symbol = (type == ePurchaseType.GOLD_POINTS) ? Globals.sym_gold_coin + Globals.gold_color : Globals.sym_silver_coin + Globals.silver_color;
				int full = (int)((type == ePurchaseType.GOLD_POINTS) ? item.m_PriceInCoins : item.m_PriceInGrindCoins);
				int paid = GetPrice(item, type);
				price.originalPrice = symbol + full + "[-]";
				price.discountPrice = (paid != full) ? symbol + paid + "[-]" : null;
				return price;
			});
		}

		/// <summary>
		/// The card or icon of the product that the purchase popup shows.
		/// </summary>
		private static Transform CreateImage(ShopData.ShopItemData item)
		{
			switch (item.m_ProductCategory)
			{
				case eProductCategory.ROBOT_CARD:
					return Globals.InstantiateBasicRobotCard((eRobotCardName)Enum.Parse(typeof(eRobotCardName), item.m_ItemName), null, eCardType.POPUP, false).transform;
				case eProductCategory.SUPPORT_CARD:
					return Globals.InstantiateSuportCard((eSupportCardID)Enum.Parse(typeof(eSupportCardID), item.m_ItemName), null, eCardType.POPUP).transform;
				case eProductCategory.BUFF:
					return Globals.InstantiateBuffCard((eBuffs)Enum.Parse(typeof(eBuffs), item.m_ItemName), null, eCardType.POPUP).transform;
				case eProductCategory.PACK_DATA:
					return Globals.InstantiatePackCard((ePackCardID)Enum.Parse(typeof(ePackCardID), item.m_ItemName), null, eCardType.POPUP).transform;
				case eProductCategory.SYNERGY_PACK:
					return Globals.InstantiateSynergyPack((ePassiveSkills)Enum.Parse(typeof(ePassiveSkills), item.m_ItemName), null, eCardType.POPUP, eRobotCardName.none).transform;
			}
			GameObject icon = (GameObject)UnityEngine.Object.Instantiate(AssetBundles.LoadResource("Prefabs/EnegyCardPopUp", typeof(GameObject)));
			icon.transform.Find("enengy_icon").GetComponent<UISprite>().spriteName = item.m_PackageDisplayName;
			icon.transform.Find("enegy_value").GetComponent<UILabel>().text = (item.m_ProductCategory == eProductCategory.ENERGY) ? Globals.sym_energy + Globals.energy_color + item.m_iQuantity + "[-]" : string.Empty;
			return icon.transform;
		}

		/// <summary>
		/// Asks, in the sell popup with the card, to sell one owned card of the product for its
		/// sell price in digi points; the listeners of sellSuccessfull take the card.
		/// </summary>
		public void ShowProductSellPopup(string productId)
		{
			ShopData.ShopItemData item = ShopData.Instance.GetItemData(productId);
			if (item == null || !PlayerGameData.Instance.IsCardOwned(item.m_ProductCategory, item.m_ItemName))
			{
				return;
			}
			PopUpController.Instance.ShowSellPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get(item.m_PackageDisplayName), null, true,
				new string[] { ScriptLocalization.Get("ok_text").ToUpper() }, new PopUpController.ButtonStates[] { PopUpController.ButtonStates.HIGHLIGHTED }, CreateImage(item), productId, (pressed, type) =>
			{
				if (pressed == PopUpController.ButtonType.CENTER)
				{
					PlayerGameData.Instance.m_Wallet.IncreaseCoinsByValue(item.m_SellPriceInCoins, ePurchaseType.DIGI_POINTS, eProcessType.SOLD_EARNED);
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
			if (item == null || (item.m_ProductCategory != eProductCategory.PACK_DATA && !Grant(item)))
			{
				return false;
			}
			if (item.m_ProductCategory == eProductCategory.PACK_DATA)
			{
				OpenPack(item, purchaseType);
			}
			PlayerGameData.Instance.SaveToPrefs();
			Succeeded(productId, purchaseType);
			return true;
		}

		/// <summary>
		/// The gold price less its discount when on discount, or the digi price less its discount.
		/// </summary>
		public static int GetPrice(ShopData.ShopItemData item, ePurchaseType purchaseType)
		{
			if (purchaseType == ePurchaseType.GOLD_POINTS)
			{
				int discount = item.m_bIsOnDiscount ? Globals.ConvertToInt(item.m_strDiscountText) : 0;
				return (int)item.m_PriceInCoins * (100 - discount) / 100;
			}
			return (int)item.m_PriceInGrindCoins * (100 - (int)item.m_DiscountInGrindCoins) / 100;
		}

		private void Buy(ShopData.ShopItemData item, ePurchaseType purchaseType)
		{
			if (purchaseType == ePurchaseType.INAPP)
			{
				StoreBilling.Purchase(item.m_ProductID, (productId, paid) =>
				{
					if (paid)
					{
						Purchased(item, purchaseType);
						return;
					}
					ShowMessage(ScriptLocalization.Get("error_text"), ScriptLocalization.Get("purchase_failed_msg"));
					Failed(productId);
				});
				return;
			}
			if (purchaseType != ePurchaseType.GOLD_POINTS && purchaseType != ePurchaseType.DIGI_POINTS)
			{
				Failed(item.m_ProductID);
				return;
			}
			if (!PlayerGameData.Instance.m_Wallet.DecreaseCoinsByValue(GetPrice(item, purchaseType), purchaseType, eProcessType.PURCHASED))
			{
				ShowMessage(ScriptLocalization.Get("insufficient_gold_warning"), ScriptLocalization.Get((purchaseType == ePurchaseType.GOLD_POINTS) ? "no_gold_msg" : "no_digi_msg"));
				Failed(item.m_ProductID);
				return;
			}
			Purchased(item, purchaseType);
		}

		private void Purchased(ShopData.ShopItemData item, ePurchaseType purchaseType)
		{
			if (item.m_ProductCategory == eProductCategory.PACK_DATA)
			{
				OpenPack(item, purchaseType);
			}
			else
			{
				Grant(item);
			}
			PlayerGameData.Instance.SaveToPrefs();
			Succeeded(item.m_ProductID, purchaseType);
		}

		/// <summary>
		/// Draws the pack's contents, gives each to the player and shows them.
		/// </summary>
		private static void OpenPack(ShopData.ShopItemData item, ePurchaseType purchaseType)
		{
			StructPackInfo pack = GachaSystem.Instance.GetGachaItems((ePackCardID)Enum.Parse(typeof(ePackCardID), item.m_ItemName), purchaseType);
			foreach (StructPackItem content in pack.m_objPackContentsList)
			{
				GrantPackContent(content);
			}
			PopUpController.Instance.ShowPackContentPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, ScriptLocalization.Get("congratulations_text"), ScriptLocalization.Get("you_received_text"),
				new string[] { ScriptLocalization.Get("ok_text").ToUpper() }, new PopUpController.ButtonStates[] { PopUpController.ButtonStates.ST_DEFAULT }, pack);
		}

		/// <summary>
		/// Gives the player one content of an opened pack.
		/// </summary>
		public static void GrantPackContent(StructPackItem content)
		{
			ShopData.ShopItemData contentItem = new ShopData.ShopItemData();
			contentItem.m_ItemName = content.itemName;
			contentItem.m_ProductCategory = content.categoryName;
			contentItem.m_iQuantity = content.quantity;
			Grant(contentItem);
		}

		private static void ShowMessage(string title, string message)
		{
			PopUpController.Instance.ShowMsgPopUp(PopUpController.ButtonMode.WITH_CENTER_BUTTON, title, message, false,
				new string[] { ScriptLocalization.Get("ok_text").ToUpper() }, new PopUpController.ButtonStates[] { PopUpController.ButtonStates.ST_DEFAULT });
		}

		/// <summary>
		/// Adds the product's quantity (at least one) to what the player owns; a synergy pack gives
		/// the synergy and its robots' cards.
		/// </summary>
		private static bool Grant(ShopData.ShopItemData item)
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
