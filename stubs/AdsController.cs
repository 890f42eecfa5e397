// Stand-in for the ad service's AdsController, which is not rebuilt here: it shows no ad, it only
// logs and counts the interstitials asked for. It lives through scene loads.
using UnityEngine;

public class AdsController : MonoBehaviour
{
    public static AdsController instance;

    /// <summary>
    /// Interstitials asked for so far.
    /// </summary>
    public int intersPedidos;

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitialAds()
    {
        intersPedidos++;
        Debug.Log("AdsController: interstitial pedido (" + intersPedidos + ")");
    }
}
