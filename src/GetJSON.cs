/*
 * Keeps one GetJSON that persists across scenes and downloads ad data from URL_BASE in order,
 * first inters.json and then redes.json. From these it parses the banner and interstitial counts,
 * the two cascade arrays and the network names. The getters return this shared state, and
 * getBanner and getInterstitial each cycle through their entries. Every scene change starts the
 * download again while either parsed document is still null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using SimpleJSON;

public class GetJSON : MonoBehaviour {

    /// <summary>
    /// Read once when the component is created, so later edits to CommonADS do not reach this copy.
    /// </summary>
    string AndroidAppID = CommonADS.ANDROIDAppID;
    string AndroidAppVersion = CommonADS.ANDROIDAppVersion;

    public string URL_BASE = "https://ads.example/publi/";

    string urlRedes;
    string urlPubli;
    int numBanners;
    int numInters;
    int bannerActual;
    int interActual;

    int numRedes;
    string[] redes;
    string cascadaBannerSTR;
    string cascadaInterSTR;

    int[] cascadaBanner;
    int[] cascadaInter;

    public static GetJSON instance;

    JSONNode myJSON;
    JSONNode redesJSON;


    // Use this for initialization
    void Awake(){

        // Any later copy destroys its own object before it subscribes, so only the first instance
        // stays.
        if (instance == null)
        {
            instance = this;
        }else if(instance != this){
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad (this.gameObject);
        SceneManager.activeSceneChanged += OnSceneChanged;


    }
    void OnSceneChanged(Scene a , Scene b) {
        if (myJSON == null || redesJSON == null) {
            // Starts the coroutine by its method name, which reruns the download from the
            // beginning.
            StartCoroutine("Start");
        }
    }
    IEnumerator Start(){
        
        // Resetting the indexes makes each reload start both rotations at their first entry.
        bannerActual = 0;
        interActual = 0;

        urlPubli = URL_BASE + "inters.json";
        using (WWW wwwInters = new WWW(urlPubli))
        {
            // Waits for inters.json to arrive before myJSON is parsed, because the cascade arrays
            // below read from it.
            yield return wwwInters;

            myJSON = JSON.Parse(wwwInters.text);
            numInters = myJSON["numInters"].AsInt;
            numBanners = myJSON["numBanners"].AsInt;
        }

        urlRedes = URL_BASE + "redes.json";
        using (WWW wwwRedes = new WWW(urlRedes))
        {
            yield return wwwRedes;

            // The cascade values come from inters.json, held in myJSON. Each element is converted
            // to an int, so a cascadaBanners value of [2,0,1] becomes {2,0,1}.
            cascadaBannerSTR = myJSON["cascadaBanners"];
            cascadaBanner = new int[myJSON["cascadaBanners"].Count];
            for (int i = 0; i < myJSON["cascadaBanners"].Count; i++)
            {
                cascadaBanner[i] = myJSON["cascadaBanners"][i];
            }
            cascadaInterSTR = myJSON["cascadaInters"];
            cascadaInter = new int[myJSON["cascadaInters"].Count];
            for (int i = 0; i < myJSON["cascadaInters"].Count; i++)
            {
                cascadaInter[i] = myJSON["cascadaInters"][i];
            }
           

            redesJSON = JSON.Parse(wwwRedes.text);
            numRedes = redesJSON["numRedes"].AsInt;
            // Network names are keyed by index strings. With numRedes set to 3, the loop reads the
            // keys "0", "1" and "2".
            redes = new string[numRedes];
            for (int i = 0; i < numRedes; i++)
            {
                redes[i] = redesJSON[i.ToString()];
            }
        }


    }

    public string getInterstitial()
    {       
        // Reads the entry keyed by the current index. With numInters set to 3, successive calls
        // use "0", "1", "2" and then "0" again. This requires Start to have parsed inters.json
        // first.
        string x = myJSON["inters"][interActual.ToString()];

        interActual += 1;
        if (interActual >= numInters)
        {
            interActual = 0;
        }

        // Each entry is a file name inside the htmls folder under URL_BASE.
        x = URL_BASE + "htmls/"+ x;
        return x;

    }
    public string getBanner(){       

        string x = myJSON["banners"][bannerActual.ToString()];

        bannerActual += 1;
        // Cycles through numBanners entries, as getInterstitial does through numInters.
        if(bannerActual >= numBanners)
        {
            bannerActual = 0;
        }

        x = URL_BASE + "htmls/" + x;
        return x;
    }
    public int getNumRedes()
    {
        return numRedes;
    }

    public int[] getCascadaBanner()
    {
        // Returns the array itself, so a caller that changes its elements changes the shared
        // state.
        return cascadaBanner;
    }
    public int[] getCascadaInter()
    {
        return cascadaInter;
    }
    public string[] getRedesNombres()
    {
        return redes;
    }
}
