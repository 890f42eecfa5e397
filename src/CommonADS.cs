/*
 * Holds per-platform ad settings as public static fields: placement IDs for the AdMob and Facebook
 * networks, app IDs and versions, an in-app purchase identifier, and a few timing and scene
 * values. The fields are writable by any code and are not tied to any instance. GetJSON copies the
 * Android app ID and version into its own fields when its component is created, so later changes
 * here do not reach an existing GetJSON.
 */
using UnityEngine;

public class CommonADS : MonoBehaviour {

    // id para android

    public static string ANDROIDBannerID = "YOUR_ADMOB_ANDROID_BANNER_ID";

    public static string ANDROIDInterstitialID = "YOUR_ADMOB_ANDROID_INTERSTITIAL_ID";

    public static string ANDROIDIncentivadoID = "";
    public static string ANDROIDNativoID = "";

    public static string ANDROIDFacebookBannerID = "YOUR_FACEBOOK_ANDROID_BANNER_ID";
    public static string ANDROIDFacebookInterstitialID = "YOUR_FACEBOOK_ANDROID_INTERSTITIAL_ID";
    public static string ANDROIDFacebookNativoID = "";

    public static string ANDROIDAppID = "YOUR_ANDROID_APP_ID";
    /// <summary>
    /// The app version is stored as a string, so "5" and "2.1" are used as text, not numbers.
    /// </summary>
    public static string ANDROIDAppVersion = "5";

    //id de iOS

    public static string IOSBannerID = "YOUR_ADMOB_IOS_BANNER_ID";
    public static string IOSInterstitialID = "YOUR_ADMOB_IOS_INTERSTITIAL_ID";

    public static string IOSIncentivadoID = "";
    public static string IOSNativoID = "";

    public static string IOSFaceBannerID = "YOUR_FACEBOOK_IOS_BANNER_ID";
    public static string IOSFaceInterstitialID = "YOUR_FACEBOOK_IOS_INTERSTITIAL_ID";
    public static string IOSFacebookNativoID = "";

    public static string IOSAppID = "YOUR_IOS_APP_ID";
    public static string IOSAppVersion = "2.1";

    public static string IOSNoAdsID = "com.example.elevengoal.nopubli";


    public static Vector3Int fechaAparicionBotonMoreApps = new Vector3Int(1,11,2018);

    public static string[] EscenasSinBanner = { "Shop","Splash"};
    public static int tiempoEntreInters = 60;

}
