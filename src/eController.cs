/*
 * Names two controllers: MENU_CONTROLLER as 0 and INAPP_CONTROLLER as 1.
 */
using UnityEngine;

public enum eController
{
    MENU_CONTROLLER,
    INAPP_CONTROLLER,
}
