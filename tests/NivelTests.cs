/*
 * Drives level scenes through swipes, triggers and simulated time, and checks what the player sees
 * and what PlayerPrefs keeps: texts, shots left, goalkeeper animations, stars and coins per goal,
 * the win or loss after ten shots, training that never ends, the end buttons and the moving wall.
 * Abrir builds a scene and runs one frame before the asserts; Jugar plays a whole round.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class NivelTests : Escena
{
    static SwipeControl Abrir(string escena = "GameScene 1")
    {
        var balon = Escenas.CrearNivel(escena).balon;
        PlayerLoop.Step();
        return balon;
    }

    /// <summary>
    /// Ten shots, the first goles of them goals, then the wait for the result.
    /// </summary>
    static void Jugar(SwipeControl balon, int goles)
    {
        // Goals come first: with goles 3, shots 0 to 2 score and 3 to 9 miss; the 2.6 s wait lets
        // the last shot finish before the result is read.
        for (int tiro = 0; tiro < 10; tiro++)
            Escenas.Tirar(balon, tiro < goles);
        Escenas.Esperar(2.6f);
    }

    /// <summary>
    /// Calls the ball's OnTriggerEnter directly, passing the collider of the object carrying tag.
    /// </summary>
    static void Trigger(SwipeControl balon, string tag) =>
        balon.gameObject.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag(tag).GetComponent<Collider>());

    [Fact]
    public void AlEmpezarMuestraElNivelYLasMonedasGuardadas()
    {
        PlayerPrefs.SetInt("nivel", 3);
        PlayerPrefs.SetInt("monedasTotales", 120);
        var balon = Abrir("GameScene 3");

        Assert.Equal("Level 3", balon.nivelActualText.text);
        Assert.Equal("Level 3", balon.nivelActualText2.text);
        Assert.Equal("120", balon.monedasTotalesText.text);
        Assert.Equal(new Vector3(0f, 0.2f, -8f), balon.transform.position);
        Assert.Equal(Vector3.zero, balon.rb.velocity);
        Assert.True(balon.tiradorAnimation.GetCurrentAnimatorStateInfo(0).IsName("previoChut"));
        Assert.True(balon.porteroAnimation.GetCurrentAnimatorStateInfo(0).IsName("IDLE"));
    }

    [Fact]
    public void UnTiroEmpujaElBalonQueVuelveAlInicioYGastaUnTiro()
    {
        var balon = Abrir();
        var inicio = balon.transform.position;

        // A swipe of (10, 60) sends the ball forward and to the right; the trail is gone by 1.5 s,
        // and by 2.1 s the ball is back at rest with 9 shots left.
        Escenas.Deslizar(new Vector2(10f, 60f));
        Assert.True(balon.chut.isPlaying);
        Assert.True(balon.tiradorAnimation.GetCurrentAnimatorStateInfo(0).IsName("chut"));
        Assert.True(balon.rb.velocity.z > 0f && balon.rb.velocity.x > 0f);
        Assert.NotNull(GameObject.Find("Trail(Clone)"));
        Escenas.Esperar(1.5f);
        Assert.Null(GameObject.Find("Trail(Clone)"));
        Escenas.Esperar(0.6f);
        Assert.Equal(inicio, balon.transform.position);
        Assert.Equal(Vector3.zero, balon.rb.velocity);
        Assert.Equal("9", balon.numTirosText.text);

        // The finger stays down for a second: the swipe ends at 0.8 s all the same.
        Escenas.Deslizar(new Vector2(0f, 30f), 60);
        // Two seconds later the long-press shot has also ended, leaving 8.
        Escenas.Esperar(2f);
        Assert.Equal(inicio, balon.transform.position);
        Assert.Equal("8", balon.numTirosText.text);
    }

    [Fact]
    public void EnElTrainingCuentaGolesMueveLaPorteriaYNoTermina()
    {
        var balon = Abrir("Training");
        // The goal, tagged Entorno, must sit on one of these spots after each shot.
        var posiciones = balon.posicionesRandom.Select(p => p.transform.position).ToList();

        // Eleven shots, one past the ten of a level, end nothing: the text counts the 2 goals, and
        // no panel or analytics event appears.
        for (int tiro = 0; tiro < 11; tiro++)
        {
            Escenas.Tirar(balon, tiro < 2);
            Assert.Contains(GameObject.FindGameObjectWithTag("Entorno").transform.position, posiciones);
        }
        Escenas.Esperar(2.6f);

        Assert.Equal("2", balon.numTirosText.text);
        Assert.False(balon.panelPartidaGanada.activeSelf || balon.panelPartidaPerdida.activeSelf);
        Assert.Empty(FaceBookEventsScript.instance.eventos);
    }

    [Fact]
    public void LosTriggersMuevenAlPorteroYLosGolesDanMonedasYEstrellas()
    {
        var balon = Abrir();
        Trigger(balon, "izq");
        Assert.True(balon.porteroAnimation.GetCurrentAnimatorStateInfo(0).IsName("izqAbajo"));
        Trigger(balon, "der");
        Assert.True(balon.porteroAnimation.GetCurrentAnimatorStateInfo(0).IsName("derAbajo"));
        Assert.Equal(1.5f, balon.porteroAnimation.speed);

        var estrellas = balon.barraPuntos.transform.parent.GetChild(4).GetComponent<UnityEngine.UI.Image>();
        var sprites = Enumerable.Range(0, 6).Select(_ => { Trigger(balon, "GoalLine"); return estrellas.sprite?.name; }).ToList();
        // The stars step up every second goal, at 2, 4 and 6, and each goal adds 50 coins: 6 × 50
        // = 300.
        Assert.Equal(new[] { null, "1_stars", "1_stars", "2_stars", "2_stars", "3_stars" }, sprites);
        Assert.Equal("300", balon.monedasTotalesText.text);
        Assert.Equal(300, PlayerPrefs.GetInt("monedasTotales"));
        Assert.Equal(new Vector2(190f, 0f), balon.barraPuntos.GetComponent<RectTransform>().anchoredPosition);
        Assert.Equal(400f, balon.barraPuntos.GetComponent<RectTransform>().sizeDelta.x);
        PlayerLoop.Step();
        Assert.True(balon.imagenGanado.rectTransform.sizeDelta.x > 0f);

        // A collision with an object tagged palo plays the post sound.
        balon.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = new GameObject("Palo") { tag = "palo" } });
        Assert.True(balon.palo.isPlaying);
    }

    [Fact]
    public void GanarLaPrimeraVezGuardaLaEstrellaYDesbloqueaElSiguiente()
    {
        var balon = Abrir();
        // Three goals win level 1 the first time: one star stored at index 0, nivelTotal raised to
        // 2, one win event, and Home disabled.
        Jugar(balon, 3);

        Assert.True(balon.panelPartidaGanada.activeSelf);
        Assert.Equal("estrella_on", balon.estrellas[0].sprite.name);
        Assert.Null(balon.estrellas[1].sprite);
        Assert.Equal(1, PlayerPrefsX.GetIntArray("EstrellasArray")[0]);
        Assert.Equal(2, PlayerPrefs.GetInt("nivelTotal"));
        Assert.Equal(new[] { "001 Nivel Ganado" }, FaceBookEventsScript.instance.eventos);
        Assert.False(balon.botHome.interactable);
    }

    [Fact]
    public void UnaVictoriaPeorNoCambiaLasEstrellasNiElNivelAlcanzado()
    {
        // Index 11 holds level 12, which already has 3 stars stored.
        var guardadas = new int[60];
        guardadas[11] = 3;
        PlayerPrefsX.SetIntArray("EstrellasArray", guardadas);
        PlayerPrefs.SetInt("nivel", 12);
        PlayerPrefs.SetInt("nivelTotal", 20);
        var balon = Abrir("GameScene 12");
        // Four goals earn two stars on screen, but the stored 3 and nivelTotal 20 are kept.
        Jugar(balon, 4);

        Assert.NotNull(balon.estrellas[1].sprite);
        Assert.Null(balon.estrellas[2].sprite);
        Assert.Equal(3, PlayerPrefsX.GetIntArray("EstrellasArray")[11]);
        Assert.Equal(20, PlayerPrefs.GetInt("nivelTotal"));
        Assert.Equal(new[] { "012 Nivel Ganado" }, FaceBookEventsScript.instance.eventos);
    }

    [Fact]
    public void ConMenosDeDosGolesSePierde()
    {
        var balon = Abrir();
        // One goal is short of a win, so the lost panel shows, nivelTotal stays 0 and a fail event
        // is sent.
        Jugar(balon, 1);

        Assert.True(balon.panelPartidaPerdida.activeSelf);
        Assert.False(balon.panelPartidaGanada.activeSelf);
        Assert.Equal(new[] { "001 Nivel Fallado" }, FaceBookEventsScript.instance.eventos);
        Assert.False(balon.botHome.interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("nivelTotal"));
    }

    [Fact]
    public void LosBotonesDelFinalCarganSuEscenaYPidenUnInterstitial()
    {
        // nextLevel saves nivel 2 and loads GameScene 2, restart reloads it and destroys the old
        // ball, and home loads Splash; three buttons give three interstitial requests.
        Abrir().nextLevel();
        Assert.Equal("GameScene 2", SceneManager.GetActiveScene().name);
        Assert.Equal(2, PlayerPrefs.GetInt("nivel"));

        var balon = Abrir("GameScene 2");
        balon.restart();
        Assert.Equal("GameScene 2", SceneManager.GetActiveScene().name);
        Assert.True(balon.gameObject == null);

        Abrir("GameScene 2").home();
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
        Assert.Equal(3, AdsController.instance.intersPedidos);
    }

    [Fact]
    public void ElMuroSubeYBajaEntreMenos02YMenos07()
    {
        var muro = Escenas.CrearNivel("GameScene 1").muro;
        // At 2.5 s the wall is at its bottom, -0.7, at 5 s back at the top, -0.2, and 1.25 s later
        // halfway, -0.45: the 0.5 of travel takes 2.5 s each way.
        var alturas = new[] { 2.5f, 2.5f, 1.25f }.Select(dt => { PlayerLoop.Step(dt); return muro.transform.position.y; }).ToList();

        Assert.Equal(-0.7f, alturas[0], 0.001f);
        Assert.Equal(-0.2f, alturas[1], 0.001f);
        Assert.Equal(-0.45f, alturas[2], 0.001f);
        Assert.Equal(0f, muro.transform.position.x);
        Assert.Equal(-4f, muro.transform.position.z);
    }
}
