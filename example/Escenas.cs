using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code the objects that the game's scenes hold, wired field by field as
/// the scenes wire them, and feeds the player's touches and the physics' events.
/// </summary>
public static class Escenas
{
    /// <summary>
    /// The ad documents of stubs/publi, copied beside the build, as a file:// URL.
    /// </summary>
    public static string UrlPubli => new Uri(Path.Combine(AppContext.BaseDirectory, "publi") + "/").AbsoluteUri;

    /// <summary>
    /// The first scene, "Splash", with the objects that live through every scene load.
    /// </summary>
    public static GetJSON CrearPersistentes(string urlBase)
    {
        SceneManager.LoadScene("Splash");
        new GameObject("AdsController").AddComponent<AdsController>();
        new GameObject("FaceBookEvents").AddComponent<FaceBookEventsScript>();
        var getJson = new GameObject("GetJSON").AddComponent<GetJSON>();
        getJson.URL_BASE = urlBase;
        return getJson;
    }

    /// <summary>
    /// A level scene, "GameScene N" or "Training": the ball with SwipeControl, the goal and its
    /// triggers under the Entorno, the texts and panels, and a moving wall.
    /// </summary>
    public static (SwipeControl balon, wallMovement muro) CrearNivel(string escena)
    {
        SceneManager.LoadScene(escena);
        var entorno = new GameObject("Entorno") { tag = "Entorno" };
        var porteria = Hijo(new GameObject("Porteria"), entorno);
        foreach (var tag in new[] { "izq", "der", "GoalLine", "palo" })
            Hijo(new GameObject(tag, typeof(Collider)) { tag = tag }, porteria);

        var balon = new GameObject("Balon", typeof(Rigidbody));
        balon.transform.position = new Vector3(0f, 0.2f, -8f);
        var swipe = balon.AddComponent<SwipeControl>();
        swipe.porteria = porteria;
        swipe.tiradorAnimation = new GameObject("Tirador").AddComponent<Animator>();
        swipe.porteroAnimation = new GameObject("Portero").AddComponent<Animator>();
        var sonidos = new GameObject("Sonidos");
        swipe.chut = sonidos.AddComponent<AudioSource>();
        swipe.palo = sonidos.AddComponent<AudioSource>();
        swipe.gol = sonidos.AddComponent<AudioSource>();
        swipe.click = sonidos.AddComponent<AudioSource>();
        swipe.monedas = sonidos.AddComponent<AudioSource>();
        swipe.efectoFin = sonidos.AddComponent<AudioSource>();

        var canvas = Ui("Canvas", null);
        var marcador = Ui("Marcador", canvas);
        swipe.barraPuntos = Ui("BarraPuntos", marcador);
        swipe.barraPuntos.GetComponent<RectTransform>().sizeDelta = new Vector2(0f, 30f);
        for (int i = 1; i < 4; i++)
            Ui("Marca " + i, marcador);
        Ui("Estrellas", marcador, typeof(Image));
        swipe.numTirosText = Texto("NumTiros", canvas, "10");
        swipe.monedasTotalesText = Texto("Monedas", canvas, "0");
        swipe.nivelActualText = Texto("Nivel", canvas, "");
        swipe.imagenGanado = Ui("Gol", canvas, typeof(Image)).GetComponent<Image>();
        swipe.tutorial = Ui("Tutorial", canvas);
        swipe.botHome = Ui("Home", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        swipe.panelPartidaPerdida = Ui("PartidaPerdida", canvas);
        swipe.panelPartidaPerdida.SetActive(false);
        swipe.panelPartidaGanada = Ui("PartidaGanada", canvas);
        swipe.panelPartidaGanada.SetActive(false);
        swipe.nivelActualText2 = Texto("Nivel", swipe.panelPartidaGanada, "");
        swipe.estrellas = new Image[3];
        for (int i = 0; i < 3; i++)
            swipe.estrellas[i] = Ui("Estrella " + i, swipe.panelPartidaGanada, typeof(Image)).GetComponent<Image>();

        swipe.posicionesRandom = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            swipe.posicionesRandom[i] = new GameObject("Posicion " + i);
            swipe.posicionesRandom[i].transform.position = new Vector3(i * 3f - 3f, 0f, 2f + i);
        }

        var muro = new GameObject("Muro").AddComponent<wallMovement>();
        muro.transform.position = new Vector3(0f, -0.2f, -4f);
        return (swipe, muro);
    }

    /// <summary>
    /// The "Shop" scene: the character, the three bars of item buttons with their price labels
    /// (child 0) and equipped markers (child 1), the tabs, the buy and equip buttons and the sounds.
    /// </summary>
    public static ShopController CrearTienda()
    {
        SceneManager.LoadScene("Shop");
        var tienda = new GameObject("ShopController").AddComponent<ShopController>();
        var canvas = Ui("Canvas", null);
        tienda.monedasTotalesText = Texto("Monedas", canvas, "0");
        tienda.barraSkins = Ui("BarraSkins", canvas);
        tienda.barraPelos = Ui("BarraPelos", canvas);
        tienda.barraPelos.SetActive(false);
        tienda.barraCamisetas = Ui("BarraCamisetas", canvas);
        tienda.barraCamisetas.SetActive(false);
        tienda.sb = Ui("Scrollbar", tienda.barraCamisetas, typeof(Scrollbar)).GetComponent<Scrollbar>();
        tienda.buttonsSkins = Botones("Skin", 4, tienda.barraSkins, out tienda.preciosSkin);
        tienda.buttonsOfHair = Botones("Pelo", 5, tienda.barraPelos, out tienda.preciosPelo);
        tienda.buttonsRopa = Botones("Ropa", 15, tienda.barraCamisetas, out tienda.preciosRopa);
        tienda.botSkin = Ui("BotonSkins", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        tienda.bothair = Ui("BotonPelos", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        tienda.botRopa = Ui("BotonRopa", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        tienda.comprar = Ui("Comprar", canvas);
        tienda.equipar = Ui("Equipar", canvas);

        var personaje = new GameObject("Personaje");
        tienda.Skin = Hijo(new GameObject("Cuerpo", typeof(Renderer)), personaje);
        tienda.Camiseta = Hijo(new GameObject("Camiseta", typeof(Renderer)), personaje);
        tienda.pelo1 = Hijo(new GameObject("Pelo 1"), personaje);
        tienda.pelo2 = Hijo(new GameObject("Pelo 2"), personaje);
        tienda.pelo3 = Hijo(new GameObject("Pelo 3"), personaje);
        tienda.pelo4 = Hijo(new GameObject("Pelo 4"), personaje);
        tienda.skinMaterials = Materiales("Skin", 4);
        tienda.ropaMaterials = Materiales("Ropa", 15);

        var sonidos = new GameObject("Sonidos");
        tienda.click = sonidos.AddComponent<AudioSource>();
        tienda.compra = sonidos.AddComponent<AudioSource>();
        tienda.error = sonidos.AddComponent<AudioSource>();
        return tienda;
    }

    /// <summary>
    /// A finger that moves by paso each frame for the given frames, then lifts.
    /// </summary>
    public static void Deslizar(Vector2 paso, int frames = 4)
    {
        var posicion = new Vector2(Screen.width / 2f, Screen.height / 10f);
        for (int i = 0; i < frames; i++)
        {
            posicion = new Vector2(posicion.x + paso.x, posicion.y + paso.y);
            Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = posicion, deltaPosition = paso } };
            PlayerLoop.Step();
        }
        Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = posicion } };
        PlayerLoop.Step();
    }

    /// <summary>
    /// One shot straight at the goal; when gol, the ball crosses the goal line, as the physics would
    /// tell the ball. Then waits for the ball to come back.
    /// </summary>
    public static void Tirar(SwipeControl balon, bool gol)
    {
        Deslizar(new Vector2(10f, 60f));
        if (gol)
            balon.gameObject.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("GoalLine").GetComponent<Collider>());
        Esperar(2.1f);
    }

    /// <summary>
    /// Steps frames of 1/60 s until the given seconds have passed.
    /// </summary>
    public static void Esperar(float segundos)
    {
        for (float t = 0f; t < segundos; t += 1f / 60f)
            PlayerLoop.Step();
    }

    static GameObject Hijo(GameObject hijo, GameObject padre)
    {
        hijo.transform.parent = padre?.transform;
        return hijo;
    }

    static GameObject Ui(string nombre, GameObject padre, params Type[] componentes)
    {
        var tipos = new Type[componentes.Length + 1];
        tipos[0] = typeof(RectTransform);
        componentes.CopyTo(tipos, 1);
        return Hijo(new GameObject(nombre, tipos), padre);
    }

    static Text Texto(string nombre, GameObject padre, string texto)
    {
        var text = Ui(nombre, padre, typeof(Text)).GetComponent<Text>();
        text.text = texto;
        return text;
    }

    /// <summary>
    /// Item buttons, dimmed until owned, each with its price label as child 0 and its equipped
    /// marker as child 1.
    /// </summary>
    static Button[] Botones(string nombre, int cuantos, GameObject barra, out Text[] precios)
    {
        var botones = new Button[cuantos];
        precios = new Text[cuantos];
        for (int i = 0; i < cuantos; i++)
        {
            var boton = Ui(nombre + " " + i, barra, typeof(Image), typeof(Button));
            botones[i] = boton.GetComponent<Button>();
            botones[i].image.color = new Color(1f, 1f, 1f, 0.5f);
            precios[i] = Texto("Precio", boton, "");
            Ui("Equipado", boton).SetActive(false);
        }
        return botones;
    }

    static Material[] Materiales(string nombre, int cuantos)
    {
        var materiales = new Material[cuantos];
        for (int i = 0; i < cuantos; i++)
            materiales[i] = new Material { name = nombre + " " + i };
        return materiales;
    }
}
