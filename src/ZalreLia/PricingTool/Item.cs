using System;
using System.Collections.Generic;
using System.Globalization;
using ZalreLia.Utilities;

namespace ZalreLia.PricingTool
{
	/// <summary>
	/// Creates an object that contains data defining an Item from your Item Data.
	/// </summary>
	public class Item
	{
		private int mId;
		private string mCategory;
		private string mName;
		private bool mIsOnSale;
		private int mQuantity;

		private float mPrice1;
		private string mCurrency1;
		private float mPrice2;
		private string mCurrency2;
		private float mPrice3;
		private string mCurrency3;
		private float mPrice4;
		private string mCurrency4;
		private float mPrice5;
		private string mCurrency5;
		private float mPrice6;
		private string mCurrency6;

		private int mOrder;
		private bool mIsOnDiscount;
		private string mDiscount;
		private bool mIsHotSelling;
		private bool mIsNewItem;

        private string mExtra_1;
        private string mExtra_2;
        private string mExtra_3;
        private string mExtra_4;
        private string mExtra_5;
        private string mExtra_6;
        private string mExtra_7;
        private string mExtra_8;
        private string mExtra_9;
        private string mExtra_10;

		/// <summary>
		/// Gets/Sets the Item Id.
		/// This is Unique for each item
		/// </summary>
		/// <value>
		/// This number is unique for each item.<br/>
		/// This should match the number from the Item Id field in your Pricing Tool item data<br/>
		/// Example: 1, 2, 3, ...
		/// </value>
		public int Id
		{
			get { return mId; }
			set { mId = value; }
		}

		/// <summary>
		/// Gets/Sets the category the item belongs to
		/// </summary>
		/// <value>
		/// The category value that should match one of the things from your Pricing Tool data Category field<br/>
		/// Example: "Category1" or "Category2" or "Category3" ...
		/// </value>
		public string Category
		{
			get { return mCategory; }
			set { mCategory = value; }
		}

		/// <summary>
		/// Gets/Sets the Name of the Item.
		/// </summary>
		/// <value>
		/// Should match the item name of the Name field from your Pricing Tool data.<br/>
		/// Example: "Ruby" or "Diamond" ... 
		/// </value>
		public string Name
		{
			get { return mName; }
			set { mName = value; }
		}

		/// <summary>
		/// Gets/Sets the value controlling whether the item is for sale or not.
		/// </summary>
		/// <value>
		/// Should match the OnSale field value from your Pricing Tool data<br/>
		/// If data is "Y", then this value will be set to true otherwise to false if there's no value or if it is "N"<br/>
		/// Example: In your Pricing Tool's OnSale field, your value is "Y" for Gold Coin item We will set IsOnSale = true<br/>
		/// You want the item to be considered inactive since it is expired, in your Pricing Tool's OnSale field, your value is "N" for Gold Coin item We will set IsOnSale = false
		/// </value>
		public bool IsOnSale
		{
			get { return mIsOnSale; }
			set { mIsOnSale = value; }
		}

		/// <summary>
		/// Gets/Sets the quantity value of the item.
		/// </summary>
		/// <value>
		/// The quantity is a number value to control how many of the item to be considered.<br/>
		/// Example: For unlimited items, set this to zero.<br/>
		/// If Item Name is "Fortification", Quantity 1 will make the Shopper Level to be Merchant if Shopper Level defined as Quantity 1 = "Merchant"<br/>
		/// If Item Name is "Gold Coin", Quantity 500 will treated the shopper as if he has 500 Gold Coins<br/>
		/// If Item Name is "Scroll of Power", Quantity 1 will make Scroll of Power useable if Status defined as Quantity 1 = "Active"
		/// </value>
		public int Quantity
		{
			get { return mQuantity; }
			set { mQuantity = value; }
		}

		/// <summary>
		/// Gets/Sets the price of the item in the available currency type 1.
		/// </summary>
		/// <value>
		/// The price value in decimals should match the values of the "Price1" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any price defined, set this to zero.<br/>
		/// Example: In your Pricing Tool's Price1 Field, your value is 5.75 for Ruby<br/>
		/// You define 5.75 to this field to make it's worth to be 5.75 of the defined currency in Currency1
		/// </value>
		public float Price1
		{
			get { return mPrice1; }
			set { mPrice1 = value; }
		}

		/// <summary>
		/// Gets/Sets the type of currency to be used to purchase the item. 
		/// </summary>
		/// <value>
		/// Should match the "Currency1" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any currency defined, set this to null.<br/>
		/// Example: In your Pricing Tool's Currency1 Field, your value is "PHP" for Ruby<br/>
		/// You define it as "PHP" to this field to make it's worth PHP 5.75.
		/// </value>
		public string Currency1
		{
			get { return mCurrency1; }
			set { mCurrency1 = value; }
		}
		
		/// <summary>
		/// Gets/Sets the price of the item in the available currency type 2.
		/// </summary>
		/// <value>
		/// The price value in decimals should match the values of the "Price2" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any price defined, set this to zero.<br/>
		/// Example: In your Pricing Tool's Price2 Field, your value is 10 for Ruby<br/>
		/// You define 10 to this field to make it's worth 10 of the defined currency in Currency2
		/// </value>
		public float Price2
		{
			get { return mPrice2; }
			set { mPrice2 = value; }
		}

		/// <summary>
		/// Gets/Sets the type of currency to be used to purchase the item.
		/// </summary>
		/// <value>
		/// Should match the "Currency2" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any currency defined, set this to an empty string ("") or null.<br/>
		/// Example: In your Pricing Tool's Currency2 Field, your value is "D" for Ruby<br/>
		/// You define it as "D" to this field to make it's worth D 10
		/// </value>
		public string Currency2
		{
			get { return mCurrency2; }
			set { mCurrency2 = value; }
		}
		
		/// <summary>
		/// Gets/Sets the price of the item in the available currency type 3.
		/// </summary>
		/// <value>
		/// The price value in decimals should match the values of the "Price3" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any price defined, set this to zero.<br/>
		/// Example: In your Pricing Tool's Price3 Field, your value is 150 for Ruby<br/>
		/// You define 150 to this field to make it's worth 150 of the defined currency in Currency3
		/// </value>
		public float Price3
		{
			get { return mPrice3; }
			set { mPrice3 = value; }
		}

		/// <summary>
		/// Gets/Sets the type of currency to be used to purchase the item.
		/// </summary>
		/// <value>
		/// Should match the "Currency3" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any currency defined, set this to an empty string ("") or null.<br/>
		/// Example: In your Pricing Tool's Currency3 Field, your value is "Gap" for Bonus Ruby<br/>
		/// You define it as "Gap" to this field to make it's worth "Gap 150"<br/>
		/// No Currency3 specified for Ruby item, meaning, Ruby Item can only be purchased using Currency1 and Currency2.
		/// </value>
		public string Currency3
		{
			get { return mCurrency3; }
			set { mCurrency3 = value; }
		}

		/// <summary>
		/// Gets/Sets the price of the item in the available currency type 4.
		/// </summary>
		/// <value>
		/// The price value in decimals should match the values of the "Price4" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any price defined, set this to zero.<br/>
		/// Example: In your Pricing Tool's Price4 Field, your value is 18.50 for Ruby<br/>
		/// You define 18.50 to this field to make it's worth 18.50 of the defined currency in Currency4
		/// </value>
		public float Price4
		{
			get { return mPrice4; }
			set { mPrice4 = value; }
		}

		/// <summary>
		/// Gets/Sets the type of currency to be used to purchase the item.
		/// </summary>
		/// <value>
		/// Should match the "Currency4" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any currency defined, set this to an empty string ("") or null.<br/>
		/// Example: In your Pricing Tool's Currency4 Field, your value is "UDS" for Ruby<br/>
		/// You define it as "UDS" to this field to make it's worth USD 18.50<br/>
		/// No Currency4 specified for Ruby item, meaning, Ruby Item can only be purchased using Currency1, Currency2 and Currency3.
		/// </value>
		public string Currency4
		{
			get { return mCurrency4; }
			set { mCurrency4 = value; }
		}

		/// <summary>
		/// Gets/Sets the price of the item in the available currency type 5.
		/// </summary>
		/// <value>
		/// The price value in decimals should match the values of the "Price5" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any price defined, set this to zero.<br/>
		/// Example: In your Pricing Tool's Price5 Field, your value is 0.20 for Ruby<br/>
		/// You define 0.20 to this field to make it's worth 0.20 of the defined currency in Currency5
		/// </value>
		public float Price5
		{
			get { return mPrice5; }
			set { mPrice5 = value; }
		}
		
		/// <summary>
		/// Gets/Sets the type of currency to be used to purchase the item.
		/// </summary>
		/// <value>
		/// Should match the "Currency5" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any currency defined, set this to an empty string ("") or null.<br/>
		/// Example: In your Pricing Tool's Currency5 Field, your value is "UDS" for Ruby<br/>
		/// You define it as "UDS" to this field to make it's worth USD 0.20<br/>
		/// No Currency5 specified for Ruby item, meaning, Ruby Item can only be purchased using Currency1, Currency2, Currency3 and Currency4.
		/// </value>
		public string Currency5
		{
			get { return mCurrency5; }
			set { mCurrency5 = value; }
		}

		/// <summary>
		/// Gets/Sets the price of the item in the available currency type 6.
		/// </summary>
		/// <value>
		/// The price value in decimals should match the values of the "Price6" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any price defined, set this to zero.<br/>
		/// Example: In your Pricing Tool's Price6 Field, your value is 50 for Ruby<br/>
		/// You define 50 to this field to make it's worth 50 of the defined currency in Currency6<br/>
		/// </value>
		public float Price6
		{
			get { return mPrice6; }
			set { mPrice6 = value; }
		}

		/// <summary>
		/// Gets/Sets the type of currency to be used to purchase the item.
		/// </summary>
		/// <value>
		/// Should match the "Currency6" field from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any currency defined, set this to an empty string ("") or null.<br/>
		/// Example: In your Pricing Tool's Currency6 Field, your value is "Ruby" for Purple Feather Roll<br/>
		/// You define it as "Ruby" to this field to make it's worth Ruby 50.<br/>
		/// No Currency6 specified for Ruby item, meaning, Ruby Item can only be purchased using Currency1, Currency2, Currency3, Currency4 and Currency5.
		/// </value>
		public string Currency6
		{
			get { return mCurrency6; }
			set { mCurrency6 = value; }
		}
		
		/// <summary>
		/// Gets/Sets the whether the item is on discount or not.
		/// </summary>
		/// <value>
		/// If Price1 field has a value and your Pricing Tool IsDiscounted field for the item has a value "Y", IsOnDiscount will be true.<br/>
		/// Or if Price2 field has a value and your Pricing Tool IsDiscounted field for the item has a value "Y", IsOnDiscount will be true.<br/>
		/// Or if Price3 field has a value and your Pricing Tool IsDiscounted field for the item has a value "Y", IsOnDiscount will be true.<br/>
		/// Or if Price4 field has a value and your Pricing Tool IsDiscounted field for the item has a value "Y", IsOnDiscount will be true.<br/>
		/// Or if Price5 field has a value and your Pricing Tool IsDiscounted field for the item has a value "Y", IsOnDiscount will be true.<br/>
		/// Or if Price6 field has a value and your Pricing Tool IsDiscounted field for the item has a value "Y", IsOnDiscount will be true.<br/>
		/// </value>
		public bool IsOnDiscount
		{
			get { return mIsOnDiscount; }
			set { mIsOnDiscount = value; } 
		}
		
		/// <summary>
		/// Gets/Sets the discount value of the item.
		/// </summary>
		/// <value>
		/// Should match the field "DiscountValue" from your Pricing Tool data for the item defined by Name<br/>
		/// If an item doesn't have any discount value, set this to null.<br/>
		/// Example: In your Pricing Tool's DiscountValue Field, your value is "50%" for Bonus Ruby<br/>
		/// You define it as "50%" to this field to make Bonus Ruby to be discounted by 50% on sale
		/// </value>
		public string Discount
		{
			get { return mDiscount; }
			set { mDiscount = value; } 
		}
		
		/// <summary>
		/// Gets/Sets the whether the item is a hot selling item or not.
		/// </summary>
		/// <value>
		/// Should match the field "HotSelling" from your Pricing Tool data for the item defined by Name<br/>
		/// If value is "Y", IsHotSelling will be true 
		/// </value>
		public bool IsHotSelling
		{
			get { return mIsHotSelling; }
			set { mIsHotSelling = value; } 
		}
		
		/// <summary>
		/// Gets/Sets the whether the item is a new item or not.
		/// </summary>
		/// <value>
		/// Should match the field "NewItem" from your Pricing Tool data for the item defined by Name<br/>
		/// If value is "Y", IsNewItem will be true 
		/// </value>
		public bool IsNewItem
		{
			get { return mIsNewItem; }
			set { mIsNewItem = value; } 
		}
		
		/// <summary>
		/// Gets/Sets the order of the item for listing purposes.
		/// </summary>
		/// <value>
		/// Order will depend on the field "Order" from your Pricing Tool data for the item defined by Name<br/>
		/// This value identifies the order number of the item in an ASC arrangement.
		/// Example: You define Gold Coin Order to be 1, it means it is the 1st item in the ordered list<br/>
		/// You define Sword Order to be 2, it meanst it is the 2nd item and shows up after the Gold Coin in the ordered list.
		/// </value>
		public int Order
		{
			get { return mOrder; }
			set { mOrder = value; } 
		}

        /// <summary>
        /// Returns the extra value defined for this item in your Item Data
        /// </summary>
        /// <remarks>
        /// Extra_1 field from your Item data
        /// </remarks>
        public string Extra_1
        {
            get { return mExtra_1; }
            set { mExtra_1 = value; } 
        }

        /// <summary>
        /// Returns the extra value defined for this item in your Item Data
        /// </summary>
        /// <remarks>
        /// Extra_2 field from your Item data
        /// </remarks>
        public string Extra_2
        {
            get { return mExtra_2; }
            set { mExtra_2 = value; } 
        }

        /// <summary>
        /// Returns the extra value defined for this item in your Item Data
        /// </summary>
        /// <remarks>
        /// Extra_3 field from your Item data
        /// </remarks>
        public string Extra_3
        {
            get { return mExtra_3; }
            set { mExtra_3 = value; } 
        }

        /// <summary>
        /// Returns the extra value defined for this item in your Item Data
        /// </summary>
        /// <remarks>
        /// Extra_4 field from your Item data
        /// </remarks>
        public string Extra_4
        {
            get { return mExtra_4; }
            set { mExtra_4 = value; } 
        }

        /// <summary>
        /// Returns the extra value defined for this item in your Item Data
        /// </summary>
        /// <remarks>
        /// Extra_5 field from your Item data
        /// </remarks>
        public string Extra_5
        {
            get { return mExtra_5; }
            set { mExtra_5 = value; } 
        }

        /// <summary>
        /// Returns the extra value defined for this item in your Item Data
        /// </summary>
        /// <remarks>
        /// Extra_6 field from your Item data
        /// </remarks>
        public string Extra_6
        {
            get { return mExtra_6; }
            set { mExtra_6 = value; } 
        }

        /// <summary>
        /// Returns the extra value defined for this item in your Item Data
        /// </summary>
        /// <remarks>
        /// Extra_7 field from your Item data
        /// </remarks>
        public string Extra_7
        {
            get { return mExtra_7; }
            set { mExtra_7 = value; } 
        }

        /// <summary>
        /// Returns the extra value defined for this item in your Item Data
        /// </summary>
        /// <remarks>
        /// Extra_8 field from your Item data
        /// </remarks>
        public string Extra_8
        {
            get { return mExtra_8; }
            set { mExtra_8 = value; } 
        }

        /// <summary>
        /// Returns the extra value defined for this item in your Item Data
        /// </summary>
        /// <remarks>
        /// Extra_9 field from your Item data
        /// </remarks>
        public string Extra_9
        {
            get { return mExtra_9; }
            set { mExtra_9 = value; } 
        }

        /// <summary>
        /// Returns the extra value defined for this item in your Item Data
        /// </summary>
        /// <remarks>
        /// Extra_10 field from your Item data
        /// </remarks>
        public string Extra_10
        {
            get { return mExtra_10; }
            set { mExtra_10 = value; } 
        }
        
		public Item()
		{
			
		}

        /// <summary>
        /// Constructor for creating an Item type object given a dictionary containing data defining an item. 
        /// </summary>
        /// <remarks>
        /// This will throw an exception error if unable to create based on given dictionary.<br/>
        /// This is best used to convert pricing tool data into type Item
        /// using the command:<br/>
        /// Item itm = new Item(pricing_dataDict)
        /// <br/>
        /// given that pricing_dataDict returns a valid item definition.
        /// </remarks>
        /// <example>Item itm = new Item(pricing_data)</example>
        public Item(Dictionary<string, object> itemDataDictionary)
        {
            // Id and Name are the only keys checked before use. Every other top-level key read
            // below (Category, OnSale, Quantity, Price, Currency, Order, IsDiscounted,
            // DiscountValue, HotSelling, NewItem) is indexed directly, so a missing key throws
            // KeyNotFoundException and a null value throws on ToString, not this message.
            if (!itemDataDictionary.ContainsKey("ItemId") || itemDataDictionary["ItemId"] == null || itemDataDictionary["ItemId"].ToString().Equals(""))
            {
                throw new Exception("Cannot create Item object. Missing item 'Id'");
            }

            // Int32.Parse throws FormatException for a non-numeric Id such as "A1", unlike
            // Quantity, Order and the prices, which use TryParse.
            Id = Int32.Parse(itemDataDictionary["ItemId"].ToString());

            if (!itemDataDictionary.ContainsKey("ItemName") || itemDataDictionary["ItemName"] == null || itemDataDictionary["ItemName"].ToString().Equals(""))
            {
                throw new Exception("Cannot create Item object. Missing item 'Name'");
            }

            // Name must be non-empty because SameItem hashes and compares on it, and
            // ItemCollection.GetItem(string) calls Equals on it.
            Name = itemDataDictionary["ItemName"].ToString();

            // A null Category value throws NullReferenceException here.
            Category = itemDataDictionary["Category"].ToString();

            // Only "y" in any case counts as on sale. "N", "yes", "true" and an empty string all
            // give false.
            IsOnSale = itemDataDictionary["OnSale"].ToString().ToLower().Equals("y") ? true : false;

            // Quantity defaults to 0 when the value is null or empty. A value that fails to parse
            // also leaves 0, because TryParse writes 0 to the field on failure.
            Quantity = 0;

            object itemQuantity = itemDataDictionary["Quantity"];
            if (itemQuantity != null && !string.IsNullOrEmpty(itemQuantity.ToString()))
            {
                // TryParse writes straight into mQuantity, so the Quantity setter is bypassed. The
                // value must be an integer string: "12" gives 12, but "12.5" fails and gives 0.
                Int32.TryParse(itemQuantity.ToString(), out mQuantity);
            }

            // priceValue is reused for all six price slots and is overwritten before each read.
            object priceValue = 0;
            // "Price" must hold a Dictionary<string, object>. Any other type throws
            // InvalidCastException, and a missing key throws KeyNotFoundException. A missing
            // Price1 key inside it keeps the 0 set here.
            Price1 = 0;
            if (((Dictionary<string, object>)itemDataDictionary["Price"]).ContainsKey("Price1"))
            {
                priceValue = ((Dictionary<string, object>)itemDataDictionary["Price"])["Price1"];
                if (priceValue != null && !string.IsNullOrEmpty(priceValue.ToString()))
                {
                    // The price is read with the invariant culture, so "5.75" is 5.75 under any
                    // device culture. A failed parse stores 0.
                    float.TryParse(Convert.ToString(priceValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out mPrice1);
                }
            }

            Price2 = 0;
            if (((Dictionary<string, object>)itemDataDictionary["Price"]).ContainsKey("Price2"))
            {
                priceValue = ((Dictionary<string, object>)itemDataDictionary["Price"])["Price2"];
                if (priceValue != null && !string.IsNullOrEmpty(priceValue.ToString()))
                {
                    float.TryParse(Convert.ToString(priceValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out mPrice2);
                }
            }

            Price3 = 0;
            if (((Dictionary<string, object>)itemDataDictionary["Price"]).ContainsKey("Price3"))
            {
                priceValue = ((Dictionary<string, object>)itemDataDictionary["Price"])["Price3"];
                if (priceValue != null && !string.IsNullOrEmpty(priceValue.ToString()))
                {
                    float.TryParse(Convert.ToString(priceValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out mPrice3);
                }
            }

            Price4 = 0;
            if (((Dictionary<string, object>)itemDataDictionary["Price"]).ContainsKey("Price4"))
            {
                priceValue = ((Dictionary<string, object>)itemDataDictionary["Price"])["Price4"];
                if (priceValue != null && !string.IsNullOrEmpty(priceValue.ToString()))
                {
                    float.TryParse(Convert.ToString(priceValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out mPrice4);
                }
            }

            // Price5 and Price6 are reset to 0 only when their key is present. With no key, the
            // field keeps its default, which is also 0 for a new instance, so the result matches
            // Price1 to Price4.
            if (((Dictionary<string, object>)itemDataDictionary["Price"]).ContainsKey("Price5"))
            {
                Price5 = 0;
                priceValue = ((Dictionary<string, object>)itemDataDictionary["Price"])["Price5"];
                if (priceValue != null && !string.IsNullOrEmpty(priceValue.ToString()))
                {
                    float.TryParse(Convert.ToString(priceValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out mPrice5);
                }
            }

            if (((Dictionary<string, object>)itemDataDictionary["Price"]).ContainsKey("Price6"))
            {
                Price6 = 0;
                priceValue = ((Dictionary<string, object>)itemDataDictionary["Price"])["Price6"];
                if (priceValue != null && !string.IsNullOrEmpty(priceValue.ToString()))
                {
                    float.TryParse(Convert.ToString(priceValue, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out mPrice6);
                }
            }

            // Currency setup

            object currencyNameValue;

            // "Currency" must also hold a Dictionary<string, object>. A missing key or a null
            // value leaves that currency null, while an empty string is kept as "". So "no
            // currency" can be either null or "".
            if (((Dictionary<string, object>)itemDataDictionary["Currency"]).ContainsKey("Currency1"))
            {
                currencyNameValue = ((Dictionary<string, object>)itemDataDictionary["Currency"])["Currency1"];
                if (currencyNameValue != null)
                {
                    Currency1 = currencyNameValue.ToString();
                }
            }

            if (((Dictionary<string, object>)itemDataDictionary["Currency"]).ContainsKey("Currency2"))
            {
                currencyNameValue = ((Dictionary<string, object>)itemDataDictionary["Currency"])["Currency2"];
                if (currencyNameValue != null)
                {
                    Currency2 = currencyNameValue.ToString();
                }
            }

            if (((Dictionary<string, object>)itemDataDictionary["Currency"]).ContainsKey("Currency3"))
            {
                currencyNameValue = ((Dictionary<string, object>)itemDataDictionary["Currency"])["Currency3"];
                if (currencyNameValue != null)
                {
                    Currency3 = currencyNameValue.ToString();
                }
            }

            if (((Dictionary<string, object>)itemDataDictionary["Currency"]).ContainsKey("Currency4"))
            {
                currencyNameValue = ((Dictionary<string, object>)itemDataDictionary["Currency"])["Currency4"];
                if (currencyNameValue != null)
                {
                    Currency4 = currencyNameValue.ToString();
                }
            }

            if (((Dictionary<string, object>)itemDataDictionary["Currency"]).ContainsKey("Currency5"))
            {
                currencyNameValue = ((Dictionary<string, object>)itemDataDictionary["Currency"])["Currency5"];
                if (currencyNameValue != null)
                {
                    Currency5 = currencyNameValue.ToString();
                }
            }

            if (((Dictionary<string, object>)itemDataDictionary["Currency"]).ContainsKey("Currency6"))
            {
                currencyNameValue = ((Dictionary<string, object>)itemDataDictionary["Currency"])["Currency6"];
                if (currencyNameValue != null)
                {
                    Currency6 = currencyNameValue.ToString();
                }
            }

            // Order follows the same rules as Quantity: it defaults to 0, and a failed integer
            // parse also gives 0.
            Order = 0;
            object orderValue = itemDataDictionary["Order"];
            if (orderValue != null && !string.IsNullOrEmpty(orderValue.ToString()))
            {
                // Order sorts ascending, so 1 comes before 2. Nothing here prevents two items from
                // having the same Order.
                Int32.TryParse(orderValue.ToString(), out mOrder);
            }

            // The "y" test is case-insensitive, the same as for OnSale. IsOnDiscount is read from
            // the IsDiscounted flag alone and does not look at any price.
            IsOnDiscount = itemDataDictionary["IsDiscounted"].ToString().ToLower().Equals("y") ? true : false;

            // DiscountValue is stored as given, for example "50%". A string value of "null" stays
            // as the literal text "null", which ToDictionary also writes for empty discounts.
            Discount = itemDataDictionary["DiscountValue"].ToString();

            IsHotSelling = itemDataDictionary["HotSelling"].ToString().ToLower().Equals("y") ? true : false;

            IsNewItem = itemDataDictionary["NewItem"].ToString().ToLower().Equals("y") ? true : false;

            // Unlike the core fields, the Extra_n keys are optional. A missing key gives
            // string.Empty, but a key present with a null value throws on ToString.
            if (itemDataDictionary.ContainsKey("Extra_1"))
            {
                Extra_1 = itemDataDictionary["Extra_1"].ToString();
            }
            else
            {
                Extra_1 = string.Empty;
            }

            if (itemDataDictionary.ContainsKey("Extra_2"))
            {
                Extra_2 = itemDataDictionary["Extra_2"].ToString();
            }
            else
            {
                Extra_2 = string.Empty;
            }

            if (itemDataDictionary.ContainsKey("Extra_3"))
            {
                Extra_3 = itemDataDictionary["Extra_3"].ToString();
            }
            else
            {
                Extra_3 = string.Empty;
            }

            if (itemDataDictionary.ContainsKey("Extra_4"))
            {
                Extra_4 = itemDataDictionary["Extra_4"].ToString();
            }
            else
            {
                Extra_4 = string.Empty;
            }

            if (itemDataDictionary.ContainsKey("Extra_5"))
            {
                Extra_5 = itemDataDictionary["Extra_5"].ToString();
            }
            else
            {
                Extra_5 = string.Empty;
            }

            if (itemDataDictionary.ContainsKey("Extra_6"))
            {
                Extra_6 = itemDataDictionary["Extra_6"].ToString();
            }
            else
            {
                Extra_6 = string.Empty;
            }

            if (itemDataDictionary.ContainsKey("Extra_7"))
            {
                Extra_7 = itemDataDictionary["Extra_7"].ToString();
            }
            else
            {
                Extra_7 = string.Empty;
            }

            if (itemDataDictionary.ContainsKey("Extra_8"))
            {
                Extra_8 = itemDataDictionary["Extra_8"].ToString();
            }
            else
            {
                Extra_8 = string.Empty;
            }

            if (itemDataDictionary.ContainsKey("Extra_9"))
            {
                Extra_9 = itemDataDictionary["Extra_9"].ToString();
            }
            else
            {
                Extra_9 = string.Empty;
            }

            if (itemDataDictionary.ContainsKey("Extra_10"))
            {
                Extra_10 = itemDataDictionary["Extra_10"].ToString();
            }
            else
            {
                Extra_10 = string.Empty;
            }
        }

		/// <summary>
		/// Returns a dictionary given the item object values.
		/// </summary>
		/// <returns>Dictionary of item data type</returns>
		public Dictionary<string, object> ToDictionary()
		{
			// The key names here mirror those the dictionary constructor reads, so the output can
			// be fed back into new Item(dict).
			Dictionary<string, object> itemDict = new Dictionary<string, object>();

			itemDict.Add("ItemId", Id);
			itemDict.Add("Category", Category);
			itemDict.Add("ItemName", Name);
			// Flags are written as "Y" or "N" so that the constructor's lowercase "y" test reads
			// them back unchanged.
			itemDict.Add("OnSale", IsOnSale ? "Y" : "N");
			itemDict.Add("Quantity", Quantity);

			Dictionary<string, object> priceDict = new Dictionary<string, object>();
			// All six prices are always written, including zeros. The constructor reads an absent
			// price as 0, so both forms round-trip to 0.
			priceDict.Add("Price1", Price1);
			priceDict.Add("Price2", Price2);
			priceDict.Add("Price3", Price3);
			priceDict.Add("Price4", Price4);
			priceDict.Add("Price5", Price5);
			priceDict.Add("Price6", Price6);

			itemDict.Add("Price", priceDict);

			Dictionary<string, object> currencyDict = new Dictionary<string, object>();
			// A null currency is written as null. The constructor skips null currencies, so null
			// round-trips as null.
			currencyDict.Add("Currency1", Currency1);
			currencyDict.Add("Currency2", Currency2);
			currencyDict.Add("Currency3", Currency3);
			currencyDict.Add("Currency4", Currency4);
			currencyDict.Add("Currency5", Currency5);
			currencyDict.Add("Currency6", Currency6);

			itemDict.Add("Currency", currencyDict);
			

			itemDict.Add("Order", Order);
			itemDict.Add("IsDiscounted", IsOnDiscount ? "Y" : "N");
			// A null or empty Discount is written as the string "null". On reading back, Discount
			// becomes "null" rather than null or "".
			itemDict.Add("DiscountValue", string.IsNullOrEmpty(Discount) ? "null" : Discount);
			itemDict.Add("HotSelling", IsHotSelling ? "Y" : "N");
			itemDict.Add("NewItem", IsNewItem ? "Y" : "N");

            // An empty or null Extra_n is written as "null" and is read back as the string "null",
            // not string.Empty.
            itemDict.Add("Extra_1", string.IsNullOrEmpty(Extra_1) ? "null" : Extra_1);
            itemDict.Add("Extra_2", string.IsNullOrEmpty(Extra_2) ? "null" : Extra_2);
            itemDict.Add("Extra_3", string.IsNullOrEmpty(Extra_3) ? "null" : Extra_3);
            itemDict.Add("Extra_4", string.IsNullOrEmpty(Extra_4) ? "null" : Extra_4);
            itemDict.Add("Extra_5", string.IsNullOrEmpty(Extra_5) ? "null" : Extra_5);
            itemDict.Add("Extra_6", string.IsNullOrEmpty(Extra_6) ? "null" : Extra_6);
            itemDict.Add("Extra_7", string.IsNullOrEmpty(Extra_7) ? "null" : Extra_7);
            itemDict.Add("Extra_8", string.IsNullOrEmpty(Extra_8) ? "null" : Extra_8);
            itemDict.Add("Extra_9", string.IsNullOrEmpty(Extra_9) ? "null" : Extra_9);
            itemDict.Add("Extra_10", string.IsNullOrEmpty(Extra_10) ? "null" : Extra_10);

			return itemDict;
		}
		
		/// <summary>
		/// Returns a json formatted item object
		/// </summary>
		/// <returns>json string of item</returns>
		public string ToJsonString()
		{
			// Json.Serialize receives the nested Price and Currency dictionaries as they are built
			// by ToDictionary.
			return Json.Serialize(ToDictionary());
		}
		
		/// <summary>
		/// Returns a string representing the object Values
		/// </summary>
		/// <returns>A string containing all item details</returns>
		public override string ToString()
		{
			// This output is for display only. Nothing in this class parses it back.
			string itemValues = "";

			itemValues += string.Format("Item Id: {0}\nCategory:  {1}\nItemName: {2}, OnSale: {3}, Quantity: {4}",
			      		Id, Category, Name, IsOnSale, Quantity);
			itemValues += string.Format("\nOrder: {0}, IsDiscounted: {1}, DiscountValue: {2}, HotSelling: {3}, NewIten: {4}", 
			      		Order, IsOnDiscount, Discount, IsHotSelling, IsNewItem);
			itemValues += string.Format("\nPrices- Price1:{0}, Price2:{1}, Price3:{2}, Price4:{3}, Price5:{4}, Price6:{5}",
			      		Price1, Price2, Price3, Price4, Price5, Price6);
			itemValues += string.Format("\nCurrencies- Currency1:{0}, Currency2:{1}, Currency3:{2}, Currency4:{3}, Currency5:{4}, Currency6:{5}",
			      		Currency1, Currency2, Currency3, Currency4, Currency5, Currency6);
            itemValues += string.Format("\nExtras: Extra_1: {0}, Extra_2: {1}, Extra_3: {2}, Extra_4: {3}, Extra_5: {4}", 
                        Extra_1, Extra_2, Extra_3, Extra_4, Extra_5);
            itemValues += string.Format("\nExtras: Extra_6: {0}, Extra_7: {1}, Extra_8: {2}, Extra_9: {3}, Extra_10: {4}",
                        Extra_6, Extra_7, Extra_8, Extra_9, Extra_10);
              
			return itemValues;
		} 
	}
}
