// Stand-in for Facebook's analytics, which are not rebuilt here: it sends nothing, it logs each event
// and keeps it. It lives through scene loads.
using System.Collections.Generic;
using UnityEngine;

public class FaceBookEventsScript : MonoBehaviour
{
    public static FaceBookEventsScript instance;

    /// <summary>
    /// Events sent so far, by name.
    /// </summary>
    public List<string> eventos = new List<string>();

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void NivelFinalizado(string nombre, int valor)
    {
        eventos.Add(nombre);
        Debug.Log("FaceBookEventsScript: " + nombre + " (" + valor + ")");
    }
}
