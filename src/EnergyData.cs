/*
 * Defines six energy entries numbered 0 to 5 and ten field slots numbered 0 to 9, matching the
 * coin field enum.
 */
using UnityEngine;

public enum eEnergyData
{
    ENERGY_1 = 0,
    ENERGY_2 = 1,
    ENERGY_3 = 2,
    ENERGY_4 = 3,
    ENERGY_5 = 4,
    ENERGY_6 = 5,
}
public enum eEnergyDataHeader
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
