/*
 * Defines eleven field slots and six free-coin entries. IMAGE_NAME sits at 2, so each later field
 * is one higher than in the coin header.
 */
using UnityEngine;

public enum eFreeCoinHeader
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

public enum eFreeCoins
{
    free_coin_t3_fb_like = 0,
    free_coin_rate_us_star = 1,
    free_coin_you_tube = 2,
    free_coin_video_play = 3,
    free_coin_tapjoy = 4,
    free_coin_tapjoy_ext = 5,
    /// <summary>
    /// Implicitly 6, which is the number of entries before it.
    /// </summary>
    max
}
