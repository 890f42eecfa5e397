/*
 * Builds the first level and the shop, runs one frame, and checks their start-up texts, the wall
 * height and the inter cascade, and that nothing printed mentions an exception.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ArranqueTests : Escena
{
    [Fact]
    public void LasEscenasDelEjemploPasanPorStartSinExcepcion()
    {
        var salida = new StringWriter();
        var consola = Console.Out;
        // Debug.Log and LogException write to Console, so capturing it lets the last assert catch
        // any logged exception; finally puts the old writer back.
        Console.SetOut(salida);
        try
        {
            var (balon, muro) = Escenas.CrearNivel("GameScene 1");
            Escenas.Esperar(0.1f);
            var tienda = Escenas.CrearTienda();
            PlayerLoop.Step();

            Assert.Equal(new[] { 0, 1 }, getJson.getCascadaInter());
            Assert.Equal("Level 1", balon.nivelActualText.text);
            Assert.Equal(-0.2f, muro.transform.position.y, 0.05f);
            Assert.Equal("0", tienda.monedasTotalesText.text);
        }
        finally
        {
            Console.SetOut(consola);
        }
        Assert.DoesNotContain("Exception", salida.ToString());
    }
}
