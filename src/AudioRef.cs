/*
 * Gives back one resource reference by name when its object is destroyed, if a name was set.
 */
using UnityEngine;

public class AudioRef : MonoBehaviour
{
    private string assetName;
    public string AssetName { set { assetName = value; } }
    private void OnDestroy()
    {
        if (assetName != null)
            ResManager.Instance.decAssetRef(assetName);
    }
}
