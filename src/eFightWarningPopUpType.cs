/// <summary>
/// INVALID is -1, so the three pop-up kinds take the values 0 to 2.
/// </summary>
public enum eFightWarningPopUpType
{
    INVALID = -1,
    BUFF_BTN_POPUP, UPGRADE_BTN_POPUP, EQUALIZE_BTN_POPUP
}
