/*
 * Defines three enums: ten field slots for a coin item numbered 0 to 9, six coin entries numbered
 * 0 to 5, and two consumable kinds.
 */
using UnityEngine;

public enum eCoinDataHeader
{
    ITEM_NAME = 0,
    ITEM_DISPLAY_NAME = 1,
    QUANTITY = 2,
    PURCHASE_TYPE = 3,
    PRICE = 4,
    PRODUCT_ID = 5,
    SAMSUNG_ID = 6,
    PRODUCT_TYPE = 7,
    INDEX = 8,
    STATUS = 9,
}

public enum eCoinsData
{
    COINS_1 = 0,
    COINS_2 = 1,
    COINS_3 = 2,
    COINS_4 = 3,
    COINS_5 = 4,
    COINS_6 = 5,
}

public enum eConsumableType
{
    consumable = 0,
    nonconsumable = 1,
}
