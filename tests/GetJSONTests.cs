/*
 * Checks the persistent GetJSON made by Escena: the cascades and networks it reads from UrlPubli,
 * the turn order of its ad URLs, that a duplicate dies on a scene load, and that a failed read is
 * retried after a scene change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GetJSONTests : Escena
{
    [Fact]
    public void AlEmpezarLeeLasCascadasDeInters()
    {
        // Simulated time lets the read from UrlPubli finish before the getters are asserted.
        Escenas.Esperar(0.1f);

        Assert.Equal(new[] { 1, 0, 2 }, getJson.getCascadaBanner());
        Assert.Equal(new[] { 0, 1 }, getJson.getCascadaInter());
    }

    [Fact]
    public void InterstitialsYBannersSeDanPorTurno()
    {
        Escenas.Esperar(0.1f);
        string htmls = Escenas.UrlPubli + "htmls/";

        // Four calls over three interstitials wrap back to inter0; three calls over two banners
        // wrap back to banner0.
        Assert.Equal(new[] { "inter0", "inter1", "inter2", "inter0" }.Select(n => htmls + n + ".html"),
            new[] { getJson.getInterstitial(), getJson.getInterstitial(), getJson.getInterstitial(), getJson.getInterstitial() });
        Assert.Equal(new[] { "banner0", "banner1", "banner0" }.Select(n => htmls + n + ".html"),
            new[] { getJson.getBanner(), getJson.getBanner(), getJson.getBanner() });
    }

    [Fact]
    public void LasRedesSonLasDeRedes()
    {
        Escenas.Esperar(0.1f);

        Assert.Equal(2, getJson.getNumRedes());
        Assert.Equal(new[] { "admob", "facebook" }, getJson.getRedesNombres());
    }

    [Fact]
    public void UnSegundoGetJSONSeDestruyeYElPrimeroSigueTrasCambiarDeEscena()
    {
        var segundo = new GameObject("GetJSON").AddComponent<GetJSON>();
        SceneManager.LoadScene("Shop");

        // After the load the second copy is gone, while the first stays alive and remains
        // instance.
        Assert.True(segundo.gameObject == null);
        Assert.Same(getJson, GetJSON.instance);
        Assert.False(getJson.gameObject == null);
    }

    [Fact]
    public void TrasUnaDescargaFallidaVuelveABuscarAlCambiarDeEscena()
    {
        // A base URL with no data leaves the cascade null; putting URL_BASE back and loading a
        // scene makes it read again.
        getJson.URL_BASE = Escenas.UrlPubli + "no-existe/";
        Escenas.Esperar(0.1f);
        Assert.Null(getJson.getCascadaInter());

        getJson.URL_BASE = Escenas.UrlPubli;
        SceneManager.LoadScene("Shop");
        Escenas.Esperar(0.1f);

        Assert.Equal(new[] { 0, 1 }, getJson.getCascadaInter());
        Assert.Equal(2, getJson.getNumRedes());
    }
}
