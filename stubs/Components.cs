// Stand-in for the Unity engine's physics, rendering and audio components. Nothing is simulated:
// each holds what the game sets, and what the physics engine would compute (a wheel's rpm and
// ground hit, a body's velocity) the host sets.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public Vector3 velocity;
    }

    public struct WheelFrictionCurve
    {
        public float extremumSlip;
        public float stiffness;
    }

    public struct WheelHit
    {
        public float sidewaysSlip;
    }

    public class WheelCollider : Component
    {
        public float motorTorque, brakeTorque, steerAngle, rpm;
        public WheelFrictionCurve sidewaysFriction;

        /// <summary>
        /// The wheel's contact with the ground, as the physics would report it.
        /// </summary>
        public WheelHit groundHit;

        public bool GetGroundHit(out WheelHit hit)
        {
            hit = groundHit;
            return true;
        }
    }

    public class Collider : Component { }

    public class Collision
    {
        public Collision(GameObject gameObject) => this.gameObject = gameObject;
        public GameObject gameObject { get; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit;
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;

        /// <summary>
        /// Nothing is lit or drawn here.
        /// </summary>
        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
        public Mesh sharedMesh => mesh;
    }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Keeps its state; no sound is made.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }
}
