/*
 * Plays one new player's session from a clean save: the Splash scene and its kept objects, then
 * ten shots in "GameScene 1", then the shop twice. Each stage is built with Escenas, then
 * PlayerLoop is stepped so the scripts' Start, Update and coroutines run before their fields are
 * printed. The shop is bought from twice, once with the coins the level left and once after the
 * host raises the saved coins, so both outcomes of the purchase print.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the host's part for one new player: the first scene, a level played shot by shot, then the
/// shop, printing what the scripts did.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // PlayerPrefs keeps its values in a file beside the build, so without this a second run
        // would start from the last run's save.
        PlayerPrefs.DeleteAll();
        var getJson = Escenas.CrearPersistentes(Escenas.UrlPubli);
        // Steps about six frames of 1/60 s, so Start and any coroutine it begins get time before
        // GetJSON's answers are read.
        Escenas.Esperar(0.1f);
        Console.WriteLine("== Splash: GetJSON read " + getJson.URL_BASE);
        Console.WriteLine("cascadaBanner " + string.Join(",", getJson.getCascadaBanner()) + ", cascadaInter " + string.Join(",", getJson.getCascadaInter()));
        // getInterstitial is called twice so the output shows two answers in a row.
        Console.WriteLine("interstitials " + getJson.getInterstitial() + " " + getJson.getInterstitial() + ", banner " + getJson.getBanner());
        Console.WriteLine("redes (" + getJson.getNumRedes() + "): " + string.Join(", ", getJson.getRedesNombres()));

        var (balon, muro) = Escenas.CrearNivel("GameScene 1");
        // One frame runs Start on the new level's scripts before their texts are read.
        PlayerLoop.Step();
        Console.WriteLine("== " + SceneManager.GetActiveScene().name + ": " + balon.nivelActualText.text + ", coins " + balon.monedasTotalesText.text);
        for (int tiro = 1; tiro <= 10; tiro++)
        {
            // Shots 3, 6 and 9 are saved; the other seven are goals.
            bool gol = tiro % 3 != 0;
            Escenas.Tirar(balon, gol);
            Console.WriteLine("shot " + tiro + (gol ? ": goal" : ": saved") + ", shots left " + balon.numTirosText.text + ", coins " + balon.monedasTotalesText.text + ", wall y " + muro.transform.position.y.ToString("0.00"));
        }
        Escenas.Esperar(2.6f);
        Console.WriteLine("won " + balon.panelPartidaGanada.activeSelf + ", lost " + balon.panelPartidaPerdida.activeSelf + ", stars " + balon.estrellas.Count(e => e.sprite != null));
        Console.WriteLine("event " + FaceBookEventsScript.instance.eventos.Last() + ", EstrellasArray starts " + string.Join(",", PlayerPrefsX.GetIntArray("EstrellasArray").Take(3)) + ", nivelTotal " + PlayerPrefs.GetInt("nivelTotal"));
        balon.nextLevel();
        Console.WriteLine("next level: scene " + SceneManager.GetActiveScene().name + ", nivel " + PlayerPrefs.GetInt("nivel"));

        var tienda = Escenas.CrearTienda();
        PlayerLoop.Step();
        Console.WriteLine("== Shop: coins " + tienda.monedasTotalesText.text + ", hair prices " + string.Join(",", tienda.preciosPelo.Select(p => p.text)));
        tienda.botonPelosPulsado();
        tienda.peloPulsado(2);
        tienda.comprarPulsado();
        Console.WriteLine("buy hair 2: error sound " + tienda.error.isPlaying + ", coins " + tienda.monedasTotalesText.text);
        Console.WriteLine("host: the save gets 2000 coins more, as more levels would give");
        PlayerPrefs.SetInt("monedasTotales", PlayerPrefs.GetInt("monedasTotales") + 2000);
        // The shop is built again so its Start reads the coin total written just above.
        tienda = Escenas.CrearTienda();
        PlayerLoop.Step();
        Console.WriteLine("== Shop again: coins " + tienda.monedasTotalesText.text);
        tienda.botonPelosPulsado();
        tienda.peloPulsado(2);
        tienda.comprarPulsado();
        Console.WriteLine("buy hair 2: coins " + tienda.monedasTotalesText.text + ", HairArray " + string.Join(",", PlayerPrefsX.GetIntArray("HairArray")) + ", hairActual " + PlayerPrefs.GetInt("hairActual") + ", pelo2 shown " + tienda.pelo2.activeSelf);
        tienda.botonSkinsPulsado();
        tienda.skinPulsado(0);
        tienda.equiparPulsado();
        Console.WriteLine("skin 0 equipped: skinActual " + PlayerPrefs.GetInt("skinActual") + ", interstitials asked " + AdsController.instance.intersPedidos);
        tienda.volver();
        Console.WriteLine("back to " + SceneManager.GetActiveScene().name);
    }
}
