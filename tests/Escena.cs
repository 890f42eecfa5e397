using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a new run of the game for a new player: no objects, the clock at 0, an empty
/// PlayerPrefs file of its own, and the first scene's persistent objects reading stubs/publi.
/// </summary>
public abstract class Escena : IDisposable
{
    protected readonly GetJSON getJson;
    readonly string archivo = Path.GetTempFileName();

    protected Escena()
    {
        PlayerLoop.Reset();
        PlayerPrefs.archivo = archivo;
        getJson = Escenas.CrearPersistentes(Escenas.UrlPubli);
    }

    public void Dispose() => File.Delete(archivo);
}
