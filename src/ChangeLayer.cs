/*
 * Applies the configured layer name each time the component becomes enabled.
 */
using UnityEngine;

public class ChangeLayer : MonoBehaviour
{
    public string strLayerName;

    void OnEnable()
    {
        Utility.ChangeLayer ( transform, strLayerName);
    }
}
