// Part of the plain stand-in for the Unity engine (Unity can't run here): a particle emitter reduced to its collisions.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool playOnAwake = true;
        public bool enableEmission = true;
        public float startSpeed = 5f;
        public float startLifetime = 5f;
        bool playing;

        public bool isPlaying { get { return playing; } }
        public void Play() { playing = true; }
        public void Stop() { playing = false; }

        void Awake() { if (playOnAwake) playing = true; }

        // The particles reach the first solid collider along its forward within speed x lifetime.
        void Update()
        {
            if (!playing || !enableEmission) return;
            Collider hit = Physics.Cast(transform.position, transform.forward, startSpeed * startLifetime, true);
            if (hit != null) Host.Send(hit.gameObject, "OnParticleCollision", gameObject, false);
        }
    }
}
