// Part of the plain stand-in for the Unity engine (Unity can't run here): a path-finding agent that walks straight.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        Vector3 target;
        bool pathSet, stopped;
        Vector3 currentVelocity;
        float remaining;

        /// <summary>
        /// Fixed at false here, because the path is ready as soon as SetDestination returns; Unity
        /// may report a pending path for some frames.
        /// </summary>
        public bool pathPending { get { return false; } }
        public bool hasPath { get { return pathSet; } }
        public Vector3 destination { get { return target; } }
        public Vector3 velocity { get { return currentVelocity; } }
        public float remainingDistance { get { return remaining; } }

        public bool SetDestination(Vector3 position)
        {
            target = position;
            pathSet = true;
            stopped = false;
            remaining = Flat(position - transform.position).magnitude;
            // Always true in this stub, while Unity returns false when the request fails.
            return true;
        }

        public void Stop()
        {
            stopped = true;
            currentVelocity = Vector3.zero;
        }

        public void ResetPath()
        {
            pathSet = false;
            remaining = 0f;
            currentVelocity = Vector3.zero;
        }

        public bool Warp(Vector3 position)
        {
            transform.position = position;
            ResetPath();
            return true;
        }

        static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        // Straight towards the destination at speed, keeping its height and facing the way it goes; stops within stoppingDistance.
        void Update()
        {
            currentVelocity = Vector3.zero;
            if (!pathSet || stopped) return;
            Vector3 to = Flat(target - transform.position);
            float dist = to.magnitude;
            remaining = dist;
            if (dist <= stoppingDistance || dist < 1e-4f) return;
            float dt = Time.deltaTime;
            float step = System.Math.Min(speed * dt, dist);
            Vector3 dir = to / dist;
            transform.position += dir * step;
            transform.rotation = Quaternion.LookRotation(dir);
            remaining = dist - step;
            currentVelocity = dt > 0f ? dir * (step / dt) : Vector3.zero;
        }
    }
}
