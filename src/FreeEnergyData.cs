/*
 * Defines the same eleven field slots as the free-coin header, plus four free-energy entries
 * numbered 0 to 3.
 */
using UnityEngine;

public enum eFreeEnergyHeader
{
    ITEM_NAME = 0,
    ITEM_DISPLAY_NAME = 1,
    IMAGE_NAME = 2,
    QUANTITY = 3,
    PURCHASE_TYPE = 4,
    PRICE = 5,
    PRODUCT_ID = 6,
    SAMSUNG_ID = 7,
    PRODUCT_TYPE = 8,
    INDEX = 9,
    STATUS = 10,
}

public enum eFreeEnergy
{
    free_energy_rg_forum = 0,
    free_energy_you_tube = 1,
    free_energy_rg_fb_like = 2,
    free_energy_video_play = 3,
    /// <summary>
    /// Implicitly 4, one past the last entry.
    /// </summary>
    max
}
