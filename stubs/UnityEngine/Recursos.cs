// Stand-in for the Unity engine, which is not rebuilt here: stored preferences, resources, waits and
// web requests. Only what the scripts in src/ call and what the host's part needs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Keeps its values in a plain file, one key=value a line, so they outlive a run.
    /// </summary>
    public static class PlayerPrefs
    {
        static string ruta = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> valores;

        /// <summary>
        /// The host's part: the file that the values are kept in.
        /// </summary>
        public static string archivo
        {
            get => ruta;
            set { ruta = value; valores = null; }
        }

        static Dictionary<string, string> Valores => valores ??= File.Exists(ruta)
            ? File.ReadAllLines(ruta).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Valores.TryGetValue(key, out var valor) ? int.Parse(valor) : defaultValue;
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static string GetString(string key, string defaultValue = "") => Valores.TryGetValue(key, out var valor) ? valor : defaultValue;

        public static void SetString(string key, string value)
        {
            Valores[key] = value;
            Guardar();
        }

        public static void DeleteAll()
        {
            Valores.Clear();
            Guardar();
        }

        static void Guardar() => File.WriteAllLines(ruta, Valores.Select(p => p.Key + "=" + p.Value));
    }

    /// <summary>
    /// Loads the art in the Resources folder beside the build: a prefab as a GameObject that is in
    /// no scene, an image as a Sprite. A name that is not there gives null.
    /// </summary>
    public static class Resources
    {
        public static Object Load(string path)
        {
            var carpeta = Path.Combine(AppContext.BaseDirectory, "Resources");
            var archivo = Directory.Exists(carpeta) ? Directory.GetFiles(carpeta, path + ".*").FirstOrDefault() : null;
            if (archivo == null)
                return null;
            if (archivo.EndsWith(".prefab"))
                return new GameObject(path, false, Type.EmptyTypes);
            return new Sprite { name = path };
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;
    }

    public class WaitForSeconds
    {
        internal readonly float segundos;
        public WaitForSeconds(float seconds) { segundos = seconds; }
    }

    /// <summary>
    /// Reads an http(s) or file:// URL; a coroutine that yields it goes on once the text is in. A
    /// failed request gives an empty text.
    /// </summary>
    public class WWW : IDisposable
    {
        static readonly HttpClient cliente = new HttpClient();
        readonly Task<string> carga;

        public WWW(string url)
        {
            if (url.StartsWith("file:"))
                carga = Task.FromResult(Leer(() => File.ReadAllText(new Uri(url).LocalPath)));
            else
                carga = Task.Run(() => Leer(() => cliente.GetStringAsync(url).Result));
        }

        static string Leer(Func<string> lectura)
        {
            try
            {
                return lectura();
            }
            catch (Exception)
            {
                return "";
            }
        }

        public bool isDone => carga.IsCompleted;
        public string text => carga.Result;
        public void Dispose() { }
    }
}
