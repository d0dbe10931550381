/*
 * Unloads the asset bundles when the application quits.
 */
using UnityEngine;

public class AssetBundleUnload : MonoBehaviour {

    void OnApplicationQuit()
    {
        AssetBundles.UnloadAssetBundles();
    }
}
