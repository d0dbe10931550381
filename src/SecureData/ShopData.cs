/*
 * Loads the shop catalogue once, when the instance is first read. Each line of the data file with
 * at least 19 comma-separated columns becomes a ShopItemData, which is appended to the list for
 * its category. When column 18 is not blank, it also maps the product id to its store price text.
 * Lookups by product id or item name walk every category list in a fixed order and return the
 * first match. The sale and discount queries build on those lookups.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace SecureData
{
	/// <summary>
	/// The shop's items by section (packs, robots, support cards, synergy packs, buffs, energy) and
	/// the store price text of each real-money product id, read from ShopData/shop_data.txt.
	/// </summary>
	public class ShopData
	{
		/// <summary>
		/// One item on sale. m_PriceInCoins is the gold price; the *GrindCoins fields are the digi
		/// point price and its discount in percent.
		/// </summary>
		public class ShopItemData
		{
			/// <summary>
			/// The fields from here to m_bIsNew are filled from columns 0 to 17, in this order.
			/// </summary>
			public int m_index;
			public string m_ItemName;
			public string m_PackageDisplayName;
			public string m_ProductID;
			public eProductCategory m_ProductCategory = eProductCategory.NONE;
			public ePurchaseType m_ePurchaseType = ePurchaseType.NONE;
			public ObscuredInt m_iQuantity;
			public ObscuredInt m_bExtraValue;
			public ObscuredInt m_PriceInCoins;
			public ObscuredInt m_PriceInGrindCoins;
			public ObscuredInt m_DiscountInGrindCoins;
			public ObscuredInt m_SellPriceInCoins;
			/// <summary>
			/// True when column 12 is "Y". IsReadyForSale and GetDiscountedItems treat it as the
			/// on-sale flag.
			/// </summary>
			public bool m_eProductStatus;
			public bool m_bIsOnDiscount;
			public string m_strDiscountText;
			/// <summary>
			/// Unlike the other Y/N columns, this one is kept as the trimmed text rather than
			/// turned into a bool.
			/// </summary>
			public string m_bIIsHighestValue = "N";
			public bool m_bIsMostPopular;
			public bool m_bIsNew;
		}

		private static ShopData m_Instance;

		public static ShopData Instance
		{
			get
			{
				if (m_Instance == null)
				{
					m_Instance = new ShopData();
				}
				return m_Instance;
			}
		}

		public List<ShopItemData> m_PacksDataList = new List<ShopItemData>();
		public List<ShopItemData> m_RobotsDataList = new List<ShopItemData>();
		public List<ShopItemData> m_SupportCardDataList = new List<ShopItemData>();
		public List<ShopItemData> m_SynergyPackDataList = new List<ShopItemData>();
		public List<ShopItemData> m_buffDataList = new List<ShopItemData>();
		public List<ShopItemData> m_EnergyDataList = new List<ShopItemData>();
		/// <summary>
		/// Maps a product id to the text from column 18. If a later row has the same id, it
		/// overwrites the earlier text.
		/// </summary>
		public Dictionary<string, string> m_InappProductList = new Dictionary<string, string>();
		/// <summary>
		/// Collects every category without a list of its own. It is reachable only through
		/// AllItems.
		/// </summary>
		private List<ShopItemData> m_SpecialPowerDataList = new List<ShopItemData>();

		private ShopData()
		{
			foreach (string line in Utility.GetFileData("ShopData/shop_data.txt"))
			{
				string[] values = Globals.Split(line, ',', true);
				// Comment lines starting with "#" and short rows are skipped. Enum.Parse, by
				// contrast, throws when column 4 or 5 names no enum member, which stops loading
				// the rest of the file.
				if (line.StartsWith("#") || values.Length < 19)
				{
					continue;
				}
				ShopItemData item = new ShopItemData();
				item.m_index = Globals.ConvertToInt(values[0]);
				item.m_ItemName = values[1].Trim();
				item.m_PackageDisplayName = values[2].Trim();
				item.m_ProductID = values[3].Trim();
				item.m_ProductCategory = (eProductCategory)Enum.Parse(typeof(eProductCategory), values[4].Trim());
				item.m_ePurchaseType = (ePurchaseType)Enum.Parse(typeof(ePurchaseType), values[5].Trim());
				item.m_iQuantity = Globals.ConvertToInt(values[6]);
				item.m_bExtraValue = Globals.ConvertToInt(values[7]);
				item.m_PriceInCoins = Globals.ConvertToInt(values[8]);
				item.m_PriceInGrindCoins = Globals.ConvertToInt(values[9]);
				item.m_DiscountInGrindCoins = Globals.ConvertToInt(values[10]);
				item.m_SellPriceInCoins = Globals.ConvertToInt(values[11]);
				item.m_eProductStatus = values[12].Trim() == "Y";
				item.m_bIsOnDiscount = values[13].Trim() == "Y";
				item.m_strDiscountText = values[14].Trim();
				item.m_bIIsHighestValue = values[15].Trim();
				item.m_bIsMostPopular = values[16].Trim() == "Y";
				item.m_bIsNew = values[17].Trim() == "Y";
				if (values[18].Trim().Length > 0)
				{
					m_InappProductList[item.m_ProductID] = values[18].Trim();
				}
				GetList(item.m_ProductCategory).Add(item);
			}
		}

		private List<ShopItemData> GetList(eProductCategory category)
		{
			switch (category)
			{
				case eProductCategory.PACK_DATA:
					return m_PacksDataList;
				case eProductCategory.ROBOT_CARD:
					return m_RobotsDataList;
				case eProductCategory.SUPPORT_CARD:
					return m_SupportCardDataList;
				case eProductCategory.SYNERGY_PACK:
					return m_SynergyPackDataList;
				case eProductCategory.BUFF:
					return m_buffDataList;
				case eProductCategory.ENERGY:
				// ENERGY and FREE_ENERGY items share one list.
				case eProductCategory.FREE_ENERGY:
					return m_EnergyDataList;
			}
			return m_SpecialPowerDataList;
		}

		private IEnumerable<ShopItemData> AllItems()
		{
			// The order of this array sets which item wins when two share a product id or name:
			// packs come first and the unlisted categories last.
			List<ShopItemData>[] lists = { m_PacksDataList, m_RobotsDataList, m_SupportCardDataList, m_SynergyPackDataList, m_buffDataList, m_EnergyDataList, m_SpecialPowerDataList };
			foreach (List<ShopItemData> list in lists)
			{
				foreach (ShopItemData item in list)
				{
					yield return item;
				}
			}
		}

		/// <summary>
		/// The item with this product id, or null.
		/// </summary>
		public ShopItemData GetItemData(string productId)
		{
			foreach (ShopItemData item in AllItems())
			{
				if (item.m_ProductID == productId)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// The item with this name, or null.
		/// </summary>
		public ShopItemData GetItemDataFromItemName(string itemName)
		{
			foreach (ShopItemData item in AllItems())
			{
				if (item.m_ItemName == itemName)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// True when the item exists and is on sale.
		/// </summary>
		public bool IsReadyForSale(string itemName)
		{
			ShopItemData item = GetItemDataFromItemName(itemName);
			// An unknown name gives false, the same as an item that is not on sale.
			return item != null && item.m_eProductStatus;
		}

		/// <summary>
		/// True when the item has a discount on its gold or its digi point price.
		/// </summary>
		public bool IsItemDiscounted(string itemName)
		{
			ShopItemData item = GetItemDataFromItemName(itemName);
			return item != null && IsDiscounted(item);
		}

		private static bool IsDiscounted(ShopItemData item)
		{
			// Either flag counts. For example, m_bIsOnDiscount false with a digi point discount of
			// 10 still counts as discounted.
			return item.m_bIsOnDiscount || item.m_DiscountInGrindCoins > 0;
		}

		public List<ShopItemData> GetDiscountedItems(eProductCategory category)
		{
			List<ShopItemData> items = new List<ShopItemData>();
			foreach (ShopItemData item in AllItems())
			{
				// Only items on sale, in the given category and discounted are returned. An empty
				// list means none matched.
				if (item.m_ProductCategory == category && item.m_eProductStatus && IsDiscounted(item))
				{
					items.Add(item);
				}
			}
			return items;
		}
	}
}
