// Stand-in for the Unity engine, which is not rebuilt here: sound, animation, bodies, rendering and
// art. There is no physics simulation: the host sends the collisions and triggers. Only what the
// scripts in src/ call and what the host's part needs.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        string estado;
        public void Play(string stateName) => estado = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { estado = estado };
    }

    public struct AnimatorStateInfo
    {
        internal string estado;
        public bool IsName(string name) => estado == name;
    }

    public enum ForceMode { Acceleration, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;

        /// <summary>
        /// With no simulation, a force only adds to the velocity.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force;
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
    }

    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject { get; set; }
    }
}
