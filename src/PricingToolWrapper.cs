/*
 * Builds a copy of a server pricing list in which every item's three price slots are reordered by
 * currency: slot 1 gets the Coins price, slot 2 Cash and slot 3 Time, whichever slot each currency
 * was listed in. The synchronous overload returns the copy. The coroutine overload does the same
 * work, pauses briefly after each batch of 100 items, and hands the result to a callback. If the
 * list cannot be round-tripped through JSON, both overloads hand back the input list unchanged.
 * GetPrice does the lookup of each currency's slot.
 */
using ZalreLia.PricingTool;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using ZalreLia;
using ZalreLia.Utilities;

public class PricingToolWrapper
{
    private const string COINS = "Coins";
    private const string CASH = "Cash";
    private const string TIME = "Time";

    public static ItemCollection GetModifiedPricingList(ItemCollection serverPricingList)
    {
        // The list is round-tripped through JSON so the prices are rewritten on a separately
        // deserialized collection instead of on serverPricingList.
        string jsonOfServerPrice = JsonHelper.SerializeObject(serverPricingList);
        if (!string.IsNullOrEmpty(jsonOfServerPrice))
        {
            ItemCollection modifiedPricingList = JsonHelper.DeserializeObject<ItemCollection>(jsonOfServerPrice);
            if (modifiedPricingList != null)
            {
                foreach (Item serverItem in modifiedPricingList.Values)
                {
                    // All three prices are read before any slot is written, because writing Price1
                    // first could overwrite a value still needed. Example: Currency1=Cash,
                    // Price1=50 and Currency2=Coins, Price2=200 give gold=200 and cash=50, so
                    // Price1 becomes 200 and Price2 becomes 50.
                    float gold = GetPrice(serverItem, COINS);
                    float cash = GetPrice(serverItem, CASH);
                    float time = GetPrice(serverItem, TIME);

                    // A currency that appears in no slot comes back from GetPrice as -1 and is
                    // stored as -1.
                    serverItem.Price1 = (int)gold;
                    serverItem.Price2 = (int)cash;
                    serverItem.Price3 = (int)time;
                }
                return modifiedPricingList;
            }
            else
            {
                ZalreLiaLogs.Log("PricingToolWrapper()->>modified pricing list is null");
            }
        }
        else
        {
            ZalreLiaLogs.Log("PricingToolWrapper()->>server pricing list json is null");
        }
        // Reached on either failure path, so the caller gets its own list back.
        return serverPricingList;
    }

    public static IEnumerator GetModifiedPricingList(ItemCollection serverPricingList, Action<ItemCollection> OnCompletionModifiedPricingList)
    {
        string jsonOfServerPrice = JsonHelper.SerializeObject(serverPricingList);
        if (!string.IsNullOrEmpty(jsonOfServerPrice))
        {
            ItemCollection modifiedPricingList = JsonHelper.DeserializeObject<ItemCollection>(jsonOfServerPrice);
            if (modifiedPricingList != null)
            {
                int counter = 0;
                foreach (Item serverItem in modifiedPricingList.Values)
                {
                    float gold = GetPrice(serverItem, COINS);
                    float cash = GetPrice(serverItem, CASH);
                    float time = GetPrice(serverItem, TIME);

                    serverItem.Price1 = (int)gold;
                    serverItem.Price2 = (int)cash;
                    serverItem.Price3 = (int)time;
                    counter++;

                    // Yields every 100th item so long lists are spread over frames. With 250 items
                    // it pauses twice, after items 100 and 200.
                    if (counter % 100 == 0)
                        yield return new WaitForSeconds(0.05f);
                }
                OnCompletionModifiedPricingList.Invoke(modifiedPricingList);
            }
            else
            {
                ZalreLiaLogs.Log("PricingToolWrapper()->>modified pricing list is null");
                OnCompletionModifiedPricingList.Invoke(serverPricingList);
            }
        }
        else
        {
            ZalreLiaLogs.Log("PricingToolWrapper()->>server pricing list json is null");
            OnCompletionModifiedPricingList.Invoke(serverPricingList);
        }
    }

    /// <summary>
    /// Returns the price from the first slot whose currency name equals value, checking slots 1, 2,
    /// 3 in order, so a duplicated currency resolves to the lowest slot. The comparison is exact
    /// and case-sensitive, and -1 is returned when nothing matches.
    /// </summary>
    private static float GetPrice(Item serverItem, string value)
    {
        if (serverItem.Currency1 == value)
        {
            return serverItem.Price1;
        }
        else if (serverItem.Currency2 == value)
        {
            return serverItem.Price2;
        }
        else if (serverItem.Currency3 == value)
        {
            return serverItem.Price3;
        }
        return -1;
    }
}
