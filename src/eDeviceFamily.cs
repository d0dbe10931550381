/*
 * Lists four device families valued 0 to 3, with DontOverride at 4.
 */
using UnityEngine;

public enum eDeviceFamily
{
    Qualcomm,
    Nvidia,
    Imagination,
    Other,
    DontOverride
}
