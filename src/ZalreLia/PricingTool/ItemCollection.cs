using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalreLia.PricingTool
{
	/// <summary>
	/// Item enumerator.
	/// </summary>
	public class ItemEnumerator : IEnumerator<Item>
	{
		/// <summary>
		/// The enumerator keeps no snapshot. It indexes the live collection, so adding or removing
		/// items while iterating shifts which items are visited, and no exception is raised.
		/// </summary>
		private ItemCollection _collection;
		private int curIndex;
		private Item curItem;

		/// <summary>
		/// Initializes a new <see cref="ZalreLia.PricingTool.ItemEnumerator"/> class.
		/// </summary>
		/// <param name="collection">Item Collection</param>
		public ItemEnumerator(ItemCollection collection)
		{
			_collection = collection;
			// The enumerator starts at -1 so that the first MoveNext advances to index 0.
			curIndex = -1;
			curItem = null;
		}

		/// <summary>
		/// Advances the enumerator to the next element of the collection.
		/// </summary>
		/// <returns><c>true</c> if the enumerator was successfully advanced to the next element; <c>false</c> if the enumerator has passed the end of the collection.</returns>
		public bool MoveNext()
		{
			// Avoids going beyond the end of the collection.
			if (++curIndex >= _collection.Count)
			{
				// Once past the end, Current still returns the last item reached, because curItem
				// is left as it was.
				return false;
			}
			
			// Set current item to next item in collection.
			curItem = _collection[curIndex];
			return true;
		}

		/// <summary>
		/// Sets the enumerator to its initial position, which is before the first element in the collection.
		/// </summary>
		public void Reset()
		{ curIndex = -1; }
		
		void System.IDisposable.Dispose() {}
		
		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
		/// <value>The current element in the collection.</value>
		public Item Current
		{
			get { return curItem; }
		}

		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
		/// <value>The current element in the collection.</value>
		object IEnumerator.Current
		{
			get { return Current; }
		}
	}

	/// <summary>
	/// Searches for an item in the item collection.
	/// </summary>
	public class SameItem : EqualityComparer<Item>
	{
		/// <summary>
		/// Method used to compare Items
		/// </summary>
		/// <returns>
		/// <c>true</c> if <c>i1.Id == i2.Id</c> or <c>i1.Name.Equals(i2.Name)</c>, <c>false</c> otherwise.
		/// </returns>
		public override bool Equals(Item i1, Item i2)
		{
			// Two items match if either their Id or their Name is equal. Items with Id 3 "Ruby"
			// and Id 3 "Gem" match, and so do Id 1 "Ruby" and Id 2 "Ruby". Throws if i1 is null,
			// or if i1.Name is null and the Ids differ.
			if(i1.Id ==  i2.Id || i1.Name.Equals(i2.Name))
			{
				return true;
			}

			return false;
		}

		public override int GetHashCode(Item itm)
		{
			// The hash uses Name only, but Equals can also match items with different names that
			// share an Id. In a hash set, such items usually land in different buckets and are not
			// found as equal.
			return itm.Name.GetHashCode();
		}
	}

	/// <summary>
	/// Creates an object of collection of type Item.
	/// </summary>
	public class ItemCollection : ICollection<Item>
	{
		/// <summary>
		/// This list holds the items in insertion order, and all indexing, search and enumeration
		/// go through it.
		/// </summary>
		List<Item> innerCol;
		/// <summary>
		/// isRO is never assigned here, so IsReadOnly always reports false, and nothing checks it.
		/// </summary>
		bool isRO;

		/// <summary>
		/// Implement IEnumerable interface returning Item type object
		/// </summary>
		/// <returns>
		/// The enumerator.
		/// </returns>
		public IEnumerator<Item> GetEnumerator()
		{
			return new ItemEnumerator(this);
		}

		/// <summary>
		/// Implement IEnumerable interface returning IEnumerator type object
		/// </summary>
		/// <returns>
		/// The enumerator.
		/// </returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new ItemEnumerator(this);
		}

        /// <summary>
        /// Constructor class
        /// </summary>
        public ItemCollection()
        {
            innerCol = new List<Item>();
        }

        /// <summary>
        /// Constructor to create a collection of item from a dictionary of pricing_data
        /// </summary>
        public ItemCollection(Dictionary<string, object> itemDataDictionary)
        {
            innerCol = new List<Item>();

            // "Items" must be a List<object> whose elements are item dictionaries. Any item that
            // fails its constructor throws out of this constructor, so the collection is never
            // half-built for the caller.
            foreach (object o in (List<object>)itemDataDictionary["Items"])
            {
                // This adds to the list directly, bypassing Add, so duplicate items from the
                // source data are all kept.
                innerCol.Add(new Item((Dictionary<string, object>)o));
            }
        }

        /// <summary>
        ///  Indexer for Item Collection
        /// </summary>
        /// <returns>Returns an Item type object in your collection for the given index</returns>
        public Item this[int index]
		{ 
			get { return innerCol[index]; } 
			// The setter replaces the item without a duplicate check, unlike Add.
			set { innerCol[index] = value; } 
		}

		/// <summary>
		/// Determines whether an item is in the collection.
		/// </summary>
		/// <param name="item">
		/// Item object.
		/// </param>
		/// <returns>
		/// Returns <c>true</c> if collection contains the item, <c>false</c> otherwise.
		/// </returns>
		public bool Contains(Item item)
		{
			bool containsItem = false;

			foreach(Item k in innerCol)
			{
				// Item does not override Equals, so this compares references. A separate Item with
				// the same Id or Name is not found, and is added again by Add.
				if(k.Equals(item))
				{
					// The loop does not stop at the first match. The result is the same; the scan
					// just always covers the whole list.
					containsItem = true;
				}
			}

			return containsItem;
		}

		/// <summary>
		/// Determines whether an item is in the collection.
		/// </summary>
		/// <param name='item'>
		/// Item object.
		/// </param>
		/// <param name='comp'>
		/// Implement a Equalitycomparer in item to customize how to go about searching the item.
		/// </param>
		/// <returns> 
		/// Returns <c>true</c> if collection contains the item, <c>false</c> otherwise
		/// </returns>
		public bool Contains(Item item, EqualityComparer<Item> comp)
		{
			bool containsItem = false;
			
			foreach(Item k in innerCol)
			{
				if(comp.Equals(k, item))
				{
					containsItem = true;
				}
			}
			
			return containsItem;
		}

		/// <summary>
		/// Adds an item to the Item Collection
		/// </summary>
		/// <param name="item">
		/// Item object
		/// </param>
		public void Add(Item item)
		{
			// Duplicates are rejected only when they are the same reference. Pass SameItem to the
			// Contains overload to test by Id or Name.
			if(!Contains(item))
			{
				innerCol.Add(item);
			}
		}

		/// <summary>
		/// Clears the Item Collection
		/// </summary>
		public void Clear()
		{
			this.innerCol.Clear();	
		}

		/// <summary>
		/// Copies the items of the collection to the given array
		/// </summary>
		/// <param name='array'>
		/// Array of Item type where the items will be copied to.
		/// </param>
		/// <param name='arrayIndex'>
		/// Index in the array at which copying begins.
		/// </param>
		public void CopyTo(Item[] array, int arrayIndex)
		{
			// No bounds check is made, so the array must hold Count slots from arrayIndex onward
			// or IndexOutOfRangeException is thrown.
			for (int i = 0; i < innerCol.Count; i++)
			{
				array[arrayIndex + i] = innerCol[i];
			}
		}

		/// <summary>
		/// Gets the number of elements contained in the Item Collection
		/// </summary>
		/// <value>
		/// Count of number of items in the collection
		/// </value>
		public int Count
		{
			get
			{
				return innerCol.Count;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the Item Collection is read-only.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is read only; otherwise, <c>false</c>.
		/// </value>
		public bool IsReadOnly
		{
			get { return isRO; }
		}

		public ICollection<Item> Values
		{
			get { return this; }
		}

		/// <summary>
		///  Removes a matching item from the collection.
		/// </summary>
		/// <returns>
		/// Removes the item from the collection.
		/// Returns <c>true</c> if it was removed, <c>false</c> otherwise if item was not found in the collection.
		/// </returns>
		/// <param name='item'>
		/// Item object to remove
		/// </param>
		public bool Remove(Item item)
		{
			bool itemIsRemoved = false;

			// An item matching both Id and Name is preferred over one matching only one of them.
			for(int i = 0; i < innerCol.Count; i++)
			{
				if(innerCol[i].Id == item.Id && string.Equals(innerCol[i].Name, item.Name))
				{
					innerCol.RemoveAt(i);
					return true;
				}
			}

			for(int i = 0; i < innerCol.Count; i++)
			{
				Item t = innerCol[i];

				// Failing an exact match, Remove matches by Id or Name through SameItem, not by
				// reference as Contains does. It removes only the first match, and the break
				// prevents skipping the element that shifts into index i.
				if(new SameItem().Equals(t, item))
				{
					innerCol.RemoveAt(i);
					itemIsRemoved = true;
					break;
				}
			}

			return itemIsRemoved;
		}

		/// <summary>
		/// Gets an item from the collection.
		/// </summary>
		/// <returns>
		/// The item if the item is in the collection, <c>null</c> otherwise.
		/// </returns>
		/// <param name='itemName'>
		/// Item name
		/// </param>
		public Item GetItem(string itemName)
		{
			for(int i = 0; i < innerCol.Count; i++)
			{
				// Name matching is exact and case-sensitive, and it returns the first match in
				// list order. A null Name on a stored item throws here.
				if(innerCol[i].Name.Equals(itemName))
				{
					return innerCol[i];
				}
			}

			return null;
		}

		/// <summary>
		/// Gets the item.
		/// </summary>
		/// <returns>
		/// The item if the item is in the collection, <c>null</c> otherwise
		/// </returns>
		/// <param name='itemId'>
		/// Item identifier.
		/// </param>
		public Item GetItem(int itemId)
		{
			for(int i = 0; i < innerCol.Count; i++)
			{
				// This returns the first item with that Id. Later items sharing the Id are not
				// reachable through this method.
				if(innerCol[i].Id == itemId)
				{
					return innerCol[i];
				}
			}
			
			return null;
		}

        /// <summary>
        /// Returns the dictionary object of the item collection.
        /// </summary>
        /// <returns>A dictionary containing the item objects</returns>
        public Dictionary<string, object> ToDictionary()
        {
            Dictionary<string, object> itemsDictionary = new Dictionary<string, object>();    

            List<object> itemList = new List<object>();         
          
            for (int i = 0; i < innerCol.Count; i++)
            {
                itemList.Add(innerCol[i].ToDictionary());
            }
            // The single "Items" key matches what the dictionary constructor reads, so the output
            // rebuilds an equal collection.
            itemsDictionary.Add("Items", itemList);

            return itemsDictionary;
        }
           
        /// <summary>
        /// Returns JSON string representation of the items in the collection
        /// </summary>
        /// <returns>string containing the pricing tool items</returns>
        public string ToJsonString()
        {
            return Utilities.Json.Serialize(ToDictionary());
        }
	}
}
