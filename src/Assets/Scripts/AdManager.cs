/*
 * Keeps this object alive across scene loads and holds a banner ad ID.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public string bannerAdId = "YOUR_BANNER_AD_UNIT_ID";

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
