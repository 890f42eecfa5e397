// Stand-in for the Unity engine, which is not rebuilt here: scenes and their loading. Loading a scene
// destroys what DontDestroyOnLoad does not keep; the host then builds the new scene's objects.
using System.IO;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene activa;

        public static event UnityAction<Scene, Scene> activeSceneChanged;

        public static Scene GetActiveScene() => activa;

        /// <summary>
        /// Takes a scene's name, or its path, as "Assets/Scenes/Splash.unity" for "Splash".
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var objeto in GameObject.enEscena.Where(g => !g.persistente).ToList())
                objeto.Destruir();
            var anterior = activa;
            activa = new Scene { name = Path.GetFileNameWithoutExtension(sceneName) };
            activeSceneChanged?.Invoke(anterior, activa);
        }

        internal static void Reiniciar()
        {
            activeSceneChanged = null;
            activa = default;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.Networking
{
}
