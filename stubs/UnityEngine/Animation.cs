// Part of the plain stand-in for the Unity engine (Unity can't run here): animation timing without any posing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length;
    }

    // A view of one of an Animation's states; the data stays in the Animation's lists.
    public class AnimationState
    {
        readonly Animation owner;
        readonly int index;
        internal AnimationState(Animation owner, int index) { this.owner = owner; this.index = index; }
        public string name { get { return owner.names[index]; } }
        public float length { get { return owner.clips[index] != null ? owner.clips[index].length : 0f; } }
        public bool enabled { get { return owner.on[index]; } set { owner.on[index] = value; } }
        public float time { get { return owner.times[index]; } set { owner.times[index] = value; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        public AnimationClip clip;
        internal List<string> names = new List<string>();
        internal List<AnimationClip> clips = new List<AnimationClip>();
        internal List<bool> on = new List<bool>();
        internal List<float> times = new List<float>();

        public void AddClip(AnimationClip clip, string newName)
        {
            int i = names.IndexOf(newName);
            if (i >= 0) { clips[i] = clip; return; }
            names.Add(newName); clips.Add(clip); on.Add(false); times.Add(0f);
            if (this.clip == null) this.clip = clip;
        }

        public bool Play()
        {
            int i = clip != null ? clips.IndexOf(clip) : 0;
            return i >= 0 && i < names.Count && Play(names[i]);
        }

        // Plays the named state from its start and stops the others.
        public bool Play(string animation)
        {
            int i = names.IndexOf(animation);
            if (i < 0) return false;
            for (int k = 0; k < on.Count; k++) on[k] = false;
            on[i] = true;
            times[i] = 0f;
            return true;
        }

        public bool IsPlaying(string name)
        {
            int i = names.IndexOf(name);
            return i >= 0 && on[i];
        }

        public IEnumerator GetEnumerator()
        {
            for (int i = 0; i < names.Count; i++) yield return new AnimationState(this, i);
        }

        // A state plays once: it stops when its time reaches its clip's length.
        void Update()
        {
            for (int i = 0; i < names.Count; i++)
            {
                if (!on[i]) continue;
                times[i] += Time.deltaTime;
                float length = clips[i] != null ? clips[i].length : 0f;
                if (times[i] >= length) { on[i] = false; times[i] = 0f; }
            }
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1f;
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        List<ClipEvent> events = new List<ClipEvent>();
        List<ClipEvent> running = new List<ClipEvent>();

        struct ClipEvent
        {
            public string trigger, method;
            public float time, elapsed;
        }

        // Host only: once the trigger is set, method goes to the object's scripts when time (clip time) has passed.
        public void AddClipEvent(string trigger, float time, string method)
        {
            events.Add(new ClipEvent { trigger = trigger, time = time, method = method });
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public bool GetBool(string name)
        {
            bool v;
            return parameters.TryGetValue(name, out v) && v;
        }

        // A trigger with clip events starts them at once and is used up; otherwise it stays set until reset.
        public void SetTrigger(string name)
        {
            bool started = false;
            foreach (ClipEvent e in events)
            {
                if (e.trigger != name) continue;
                if (!started) running.RemoveAll(r => r.trigger == name);
                started = true;
                running.Add(e);
            }
            parameters[name] = !started;
        }

        public void ResetTrigger(string name) { parameters[name] = false; }

        // Moving to another state or stopping ends the clip that was running.
        public void CrossFade(string stateName, float transitionDuration) { running.Clear(); }
        public void StopPlayback() { running.Clear(); }

        void Update()
        {
            float step = Time.deltaTime * speed;
            for (int i = 0; i < running.Count; i++)
            {
                ClipEvent e = running[i];
                e.elapsed += step;
                running[i] = e;
            }
            List<ClipEvent> due = running.FindAll(e => e.elapsed >= e.time);
            running.RemoveAll(e => e.elapsed >= e.time);
            due.Sort((a, b) => a.time.CompareTo(b.time));
            foreach (ClipEvent e in due)
                if (this != null && gameObject.activeInHierarchy) Host.Send(gameObject, e.method, null, false);
        }
    }
}
