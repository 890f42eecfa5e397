// Stand-in for the Unity engine, which is not rebuilt here: objects, components, coroutines and the
// frame loop that the host steps. Only what the scripts in src/ call and what the host's part needs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Base of what the engine holds. A destroyed object compares equal to null, as in Unity.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destruido;
        internal static readonly List<(Object objeto, float hora)> pendientes = new List<(Object, float)>();

        public static Object Instantiate(Object original)
        {
            var origen = (GameObject)original;
            return Instantiate(original, origen.transform.position, origen.transform.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copia = new GameObject(original.name + "(Clone)") { tag = ((GameObject)original).tag };
            copia.transform.position = position;
            copia.transform.rotation = rotation;
            return copia;
        }

        /// <summary>
        /// Destroys the object now, or t seconds later.
        /// </summary>
        public static void Destroy(Object obj, float t = 0f)
        {
            if (t > 0f)
                pendientes.Add((obj, Time.time + t));
            else
                obj.Destruir();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).persistente = true;
        }

        internal virtual void Destruir()
        {
            destruido = true;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (a is null || b is null)
                return (a is null || a.destruido) && (b is null || b.destruido);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        /// <summary>
        /// The objects of the loaded scenes, those kept by DontDestroyOnLoad among them.
        /// </summary>
        internal static readonly List<GameObject> enEscena = new List<GameObject>();
        internal readonly List<Component> componentes = new List<Component>();
        internal bool persistente;

        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] components) : this(name, true, components) { }

        /// <summary>
        /// An asset, such as a loaded prefab, is not in any scene.
        /// </summary>
        internal GameObject(string name, bool enLaEscena, Type[] components)
        {
            this.name = name;
            if (enLaEscena)
                enEscena.Add(this);
            transform = (Transform)Agregar(components.FirstOrDefault(typeof(Transform).IsAssignableFrom) ?? typeof(Transform));
            foreach (var tipo in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                Agregar(tipo);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component => (T)Agregar(typeof(T));

        Component Agregar(Type tipo)
        {
            var componente = (Component)Activator.CreateInstance(tipo);
            componente.gameObject = this;
            componentes.Add(componente);
            (componente as MonoBehaviour)?.Llamar("Awake");
            return componente;
        }

        public static GameObject FindGameObjectWithTag(string tag) => enEscena.FirstOrDefault(g => g.activeSelf && g.tag == tag);
        public static GameObject Find(string name) => enEscena.FirstOrDefault(g => g.activeSelf && g.name == name);

        /// <summary>
        /// Calls the named method on every script of the object; the host delivers physics events this way.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var script in componentes.OfType<MonoBehaviour>().ToList())
                script.Llamar(methodName, value);
        }

        internal override void Destruir()
        {
            base.Destruir();
            enEscena.Remove(this);
            foreach (var componente in componentes)
                componente.destruido = true;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal override void Destruir()
        {
            base.Destruir();
            gameObject.componentes.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// A running coroutine and the condition that lets it go on.
        /// </summary>
        internal class Corrutina
        {
            public IEnumerator rutina;
            public Func<bool> lista;
        }

        internal readonly List<Corrutina> corrutinas = new List<Corrutina>();
        internal bool iniciado;

        /// <summary>
        /// Runs the routine up to its first yield; the frame loop goes on with it from there.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (destruido || routine == null)
                return;
            var corrutina = new Corrutina { rutina = routine };
            corrutinas.Add(corrutina);
            Avanzar(corrutina);
        }

        public void StartCoroutine(string methodName) => StartCoroutine(Llamar(methodName) as IEnumerator);

        internal void Avanzar(Corrutina corrutina)
        {
            try
            {
                if (!corrutina.rutina.MoveNext())
                {
                    corrutinas.Remove(corrutina);
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                corrutinas.Remove(corrutina);
                return;
            }
            int frame = Time.frameCount;
            float hasta = Time.time;
            switch (corrutina.rutina.Current)
            {
                case WaitForSeconds espera:
                    hasta += espera.segundos;
                    corrutina.lista = () => Time.time >= hasta;
                    break;
                case WWW www:
                    corrutina.lista = () => www.isDone;
                    break;
                default:
                    corrutina.lista = () => Time.frameCount > frame;
                    break;
            }
        }

        /// <summary>
        /// Calls a message such as Awake, Start or Update when the script has it; an exception is
        /// logged, as Unity does.
        /// </summary>
        internal object Llamar(string metodo, params object[] argumentos)
        {
            var m = GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return null;
            try
            {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : argumentos);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        readonly List<Transform> hijos = new List<Transform>();
        Transform padre;

        public Transform parent
        {
            get => padre;
            set
            {
                padre?.hijos.Remove(this);
                padre = value;
                padre?.hijos.Add(this);
            }
        }

        public Transform GetChild(int index) => hijos[index];
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
        public Rect rect => new Rect(0f, 0f, sizeDelta.x, sizeDelta.y);
    }

    /// <summary>
    /// The host's part: Unity runs its frames itself; here the host steps them.
    /// </summary>
    public static class PlayerLoop
    {
        /// <summary>
        /// One frame, deltaTime seconds after the last: Start where it has not run, Update on the
        /// active objects, the coroutines that may go on, the destructions that are due. The
        /// touches of the frame are then spent.
        /// </summary>
        public static void Step(float deltaTime = 1f / 60f)
        {
            Time.time += deltaTime;
            Time.frameCount++;
            var scripts = GameObject.enEscena.Where(g => g.activeSelf).SelectMany(g => g.componentes.OfType<MonoBehaviour>()).Where(s => s.enabled).ToList();
            foreach (var script in scripts.Where(s => !s.iniciado && !s.destruido))
            {
                script.iniciado = true;
                script.StartCoroutine(script.Llamar("Start") as IEnumerator);
            }
            foreach (var script in scripts.Where(s => !s.destruido && s.gameObject.activeSelf))
                script.Llamar("Update");
            foreach (var script in scripts)
                foreach (var corrutina in script.corrutinas.ToList())
                    if (!script.destruido && script.corrutinas.Contains(corrutina) && corrutina.lista())
                        script.Avanzar(corrutina);
            foreach (var pendiente in Object.pendientes.Where(p => p.hora <= Time.time).ToList())
            {
                Object.pendientes.Remove(pendiente);
                pendiente.objeto.Destruir();
            }
            Input.touches = new Touch[0];
        }

        /// <summary>
        /// Destroys every object, kept ones too, and starts the clock again, as a new run of the game.
        /// </summary>
        public static void Reset()
        {
            foreach (var objeto in GameObject.enEscena.ToList())
                objeto.Destruir();
            Object.pendientes.Clear();
            SceneManager.Reiniciar();
            Time.time = 0f;
            Time.frameCount = 0;
            AudioListener.volume = 1f;
            Input.teclasPulsadas.Clear();
        }
    }
}
