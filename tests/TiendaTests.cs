/*
 * Opens the shop scene over saved PlayerPrefs and checks what it shows and stores: coins, prices,
 * owned and equipped items, the three tabs, previews, buying with enough or too few coins,
 * equipping, and leaving by button or Escape. Ropa builds the 15-slot owned array for shirts,
 * Marcados reads whether each button's second child, its mark, is active, and Pelos reads which of
 * the four hair models show.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TiendaTests : Escena
{
    /// <summary>
    /// A frame step after building lets the shop start and read PlayerPrefs before any assert.
    /// </summary>
    static ShopController Abrir()
    {
        var tienda = Escenas.CrearTienda();
        PlayerLoop.Step();
        return tienda;
    }

    /// <summary>
    /// Ropa(0, 3) gives 15 values, with 1 at indexes 0 and 3 and 0 elsewhere.
    /// </summary>
    static int[] Ropa(params int[] compradas) => Enumerable.Range(0, 15).Select(i => compradas.Contains(i) ? 1 : 0).ToArray();

    static bool[] Marcados(Button[] botones) => botones.Select(b => b.transform.GetChild(1).gameObject.activeSelf).ToArray();

    static bool[] Pelos(ShopController tienda) => new[] { tienda.pelo1, tienda.pelo2, tienda.pelo3, tienda.pelo4 }.Select(p => p.activeSelf).ToArray();

    [Fact]
    public void AlAbrirMuestraMonedasPreciosYLoGuardado()
    {
        // Skins 0 and 2, hair 0 and 1 and shirts 0 and 3 are owned; skin 2, hair 1 and shirt 3 are
        // equipped; volume is 0.
        PlayerPrefs.SetInt("monedasTotales", 1500);
        PlayerPrefsX.SetIntArray("SkinsArray", new[] { 1, 0, 1, 0 });
        PlayerPrefsX.SetIntArray("HairArray", new[] { 1, 1, 0, 0, 0 });
        PlayerPrefsX.SetIntArray("RopaArray", Ropa(0, 3));
        PlayerPrefs.SetInt("skinActual", 2);
        PlayerPrefs.SetInt("hairActual", 1);
        PlayerPrefs.SetInt("ropaActual", 3);
        PlayerPrefs.SetInt("volume", 0);
        var tienda = Abrir();

        Assert.Equal("1500", tienda.monedasTotalesText.text);
        Assert.Equal(new[] { "800", "800", "800", "800" }, tienda.preciosSkin.Select(t => t.text));
        Assert.Equal(new[] { "3000", "1000", "2000", "3000", "4000" }, tienda.preciosPelo.Select(t => t.text));
        Assert.All(tienda.preciosRopa, t => Assert.Equal("1200", t.text));
        // A price shows for each skin not owned, 1 and 3, and those buttons are drawn at alpha
        // 0.5.
        Assert.Equal(new[] { false, true, false, true }, tienda.preciosSkin.Select(t => t.gameObject.activeSelf));
        Assert.Equal(new[] { 1f, 0.5f, 1f, 0.5f }, tienda.buttonsSkins.Select(b => b.image.color.a));
        Assert.Equal(new[] { false, false, true, false }, Marcados(tienda.buttonsSkins));
        Assert.True(Marcados(tienda.buttonsOfHair)[1] && Marcados(tienda.buttonsRopa)[3]);
        Assert.Equal("Skin 2", tienda.Skin.GetComponent<Renderer>().material.name);
        Assert.Equal("Ropa 3", tienda.Camiseta.GetComponent<Renderer>().material.name);
        Assert.Equal(new[] { false, false, false, false }, Pelos(tienda));
        Assert.Equal(0f, AudioListener.volume);
        // Opening the shop counts one interstitial request.
        Assert.Equal(1, AdsController.instance.intersPedidos);
    }

    [Fact]
    public void LaPrimeraVezGuardaSoloElObjeto0Comprado()
    {
        // On a save with no arrays, the shop writes them with item 0 owned, keeps hair 0 so pelo1
        // shows, and leaves the volume at 1.
        var tienda = Abrir();

        Assert.Equal(new[] { 1, 0, 0, 0 }, PlayerPrefsX.GetIntArray("SkinsArray"));
        Assert.Equal(new[] { 1, 0, 0, 0, 0 }, PlayerPrefsX.GetIntArray("HairArray"));
        Assert.Equal(Ropa(0), PlayerPrefsX.GetIntArray("RopaArray"));
        Assert.Equal(new[] { true, false, false, false }, Pelos(tienda));
        Assert.Equal(1f, AudioListener.volume);
    }

    [Fact]
    public void CadaPestanaMuestraSuBarraYDevuelveLoEquipado()
    {
        var tienda = Abrir();
        // Previewing skin 3 and then changing tab hides both buy and equip, and puts the equipped
        // skin 0 back on the model.
        tienda.skinPulsado(3);
        tienda.botonPelosPulsado();
        Assert.False(tienda.comprar.activeSelf || tienda.equipar.activeSelf);

        Assert.Equal(new[] { false, true, false }, new[] { tienda.barraSkins, tienda.barraPelos, tienda.barraCamisetas }.Select(b => b.activeSelf));
        Assert.Equal(new[] { "cuerpo_off", "pelo_on", "ropa_off" }, new[] { tienda.botSkin, tienda.bothair, tienda.botRopa }.Select(b => b.image.sprite.name));
        Assert.Equal("Skin 0", tienda.Skin.GetComponent<Renderer>().material.name);

        // A tab change sets the scrollbar back to 0.
        tienda.sb.value = 0.7f;
        tienda.botonCamisteasPulsado();
        Assert.Equal(new[] { false, false, true }, new[] { tienda.barraSkins, tienda.barraPelos, tienda.barraCamisetas }.Select(b => b.activeSelf));
        Assert.Equal("ropa_on", tienda.botRopa.image.sprite.name);
        Assert.Equal(0f, tienda.sb.value);

        tienda.botonSkinsPulsado();
        Assert.True(tienda.barraSkins.activeSelf && !tienda.barraCamisetas.activeSelf);
        Assert.Equal("cuerpo_on", tienda.botSkin.image.sprite.name);
    }

    [Fact]
    public void ElPreviewMuestraElObjetoYComprarOEquipar()
    {
        var tienda = Abrir();
        // Hair 1 shows none of the four models, hair 0 shows pelo1, and hairs 2 and 3 show pelo2
        // and pelo3.
        tienda.peloPulsado(1);
        Assert.Equal(new[] { false, false, false, false }, Pelos(tienda));
        Assert.True(tienda.comprar.activeSelf && !tienda.equipar.activeSelf);
        tienda.peloPulsado(3);
        Assert.Equal(new[] { false, false, true, false }, Pelos(tienda));
        tienda.peloPulsado(0);
        Assert.Equal(new[] { true, false, false, false }, Pelos(tienda));
        Assert.True(tienda.equipar.activeSelf && !tienda.comprar.activeSelf);

        // Skin 1 is not owned, so buy shows; shirt 0 is owned, so equip shows.
        tienda.skinPulsado(1);
        Assert.Equal("Skin 1", tienda.Skin.GetComponent<Renderer>().material.name);
        Assert.True(tienda.comprar.activeSelf);
        tienda.camisetaPulsado(0);
        Assert.Equal("Ropa 0", tienda.Camiseta.GetComponent<Renderer>().material.name);
        Assert.True(tienda.equipar.activeSelf);
    }

    [Fact]
    public void ComprarDescuentaGuardaYEquipaEnCadaCategoria()
    {
        // 4500 − 800 for skin 1 = 3700, − 1200 for shirt 4 = 2500, − 2000 for hair 2 = 500; each
        // purchase marks the item owned, hides its price and equips it.
        PlayerPrefs.SetInt("monedasTotales", 4500);
        var tienda = Abrir();
        tienda.botonSkinsPulsado();
        tienda.skinPulsado(1);
        tienda.comprarPulsado();
        Assert.Equal("3700", tienda.monedasTotalesText.text);
        tienda.botonCamisteasPulsado();
        tienda.camisetaPulsado(4);
        tienda.comprarPulsado();
        Assert.Equal("2500", tienda.monedasTotalesText.text);
        tienda.botonPelosPulsado();
        tienda.peloPulsado(2);
        tienda.comprarPulsado();

        Assert.Equal("500", tienda.monedasTotalesText.text);
        Assert.Equal(500, PlayerPrefs.GetInt("monedasTotales"));
        Assert.Equal(new[] { 1, 1, 0, 0 }, PlayerPrefsX.GetIntArray("SkinsArray"));
        Assert.Equal(Ropa(0, 4), PlayerPrefsX.GetIntArray("RopaArray"));
        Assert.Equal(new[] { 1, 0, 1, 0, 0 }, PlayerPrefsX.GetIntArray("HairArray"));
        Assert.False(tienda.preciosSkin[1].gameObject.activeSelf || tienda.preciosRopa[4].gameObject.activeSelf || tienda.preciosPelo[2].gameObject.activeSelf);
        Assert.Equal(new[] { 1, 4, 2 }, new[] { "skinActual", "ropaActual", "hairActual" }.Select(k => PlayerPrefs.GetInt(k)));
        // Hair 2, the last one bought and equipped, shows pelo2.
        Assert.Equal(new[] { false, true, false, false }, Pelos(tienda));
        Assert.True(tienda.equipar.activeSelf && tienda.compra.isPlaying);
    }

    [Fact]
    public void ConPocasMonedasSuenaElErrorYNadaCambia()
    {
        // 900 is below the 1200 a shirt costs, so the error sound plays, and the coins, owned
        // shirts, ropaActual and the price all stay as they were.
        PlayerPrefs.SetInt("monedasTotales", 900);
        var tienda = Abrir();
        tienda.botonCamisteasPulsado();
        tienda.camisetaPulsado(1);
        tienda.comprarPulsado();

        Assert.True(tienda.error.isPlaying);
        Assert.Equal("900", tienda.monedasTotalesText.text);
        Assert.Equal(900, PlayerPrefs.GetInt("monedasTotales"));
        Assert.Equal(Ropa(0), PlayerPrefsX.GetIntArray("RopaArray"));
        Assert.Equal(0, PlayerPrefs.GetInt("ropaActual"));
        Assert.True(tienda.preciosRopa[1].gameObject.activeSelf);
    }

    [Fact]
    public void EquiparMueveLaMarcaYSeVeAlVolverATienda()
    {
        PlayerPrefsX.SetIntArray("SkinsArray", new[] { 1, 0, 1, 0 });
        PlayerPrefsX.SetIntArray("HairArray", new[] { 1, 1, 0, 0, 0 });
        var tienda = Abrir();
        // Equipping moves the mark to the chosen button; the reopened shop shows the saved skin 2
        // and hair 1, and hair 1 shows no hair model.
        tienda.skinPulsado(2);
        tienda.equiparPulsado();
        Assert.Equal(new[] { false, false, true, false }, Marcados(tienda.buttonsSkins));
        tienda.botonPelosPulsado();
        tienda.peloPulsado(1);
        tienda.equiparPulsado();
        Assert.Equal(new[] { false, true, false, false, false }, Marcados(tienda.buttonsOfHair));

        // Abrir again builds a fresh shop on the same PlayerPrefs file, so what it shows comes
        // from what equipping saved.
        tienda = Abrir();
        Assert.Equal(new[] { 2, 1 }, new[] { "skinActual", "hairActual" }.Select(k => PlayerPrefs.GetInt(k)));
        Assert.Equal("Skin 2", tienda.Skin.GetComponent<Renderer>().material.name);
        Assert.Equal(new[] { false, false, true, false }, Marcados(tienda.buttonsSkins));
        Assert.Equal(new[] { false, false, false, false }, Pelos(tienda));
    }

    [Fact]
    public void VolverYEscapeCarganSplash()
    {
        Abrir().volver();
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);

        Abrir();
        // Escape held in Input is read on the next frame step and also leads to Splash.
        Input.teclasPulsadas.Add(KeyCode.Escape);
        PlayerLoop.Step();
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);
    }
}
