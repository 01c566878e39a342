// Stand-in for UnityEngine.Animator and AnimationCurve (engine stand-in, not Unity): parameters and played state names as data, nothing moves.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; Array.Sort(this.keys, (a, b) => a.time.CompareTo(b.time)); }

        // Linear interpolation between the keys, held flat before the first and after the last.
        public float Evaluate(float time)
        {
            if (keys.Length == 0) return 0f;
            if (time <= keys[0].time) return keys[0].value;
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    Keyframe a = keys[i - 1], b = keys[i];
                    float span = b.time - a.time;
                    return span <= 0f ? b.value : Mathf.Lerp(a.value, b.value, (time - a.time) / span);
                }
            return keys[keys.Length - 1].value;
        }
    }

    public class RuntimeAnimatorController : Object
    {
        protected internal RuntimeAnimatorController() { }
    }

    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float time;

        public float normalizedTime { get { return time; } }

        public bool IsName(string name) { return stateName != null && (name == stateName || name == "Base Layer." + stateName); }
    }

    // The state is the one last played by name or reached by a trigger (one second long, moving with game time); triggers stay set.
    public class Animator : Behaviour
    {
        [NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] string state;
        [NonSerialized] float stateStart, stateTime;

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        public float speed { get; set; } = 1f;

        public void Play(string stateName) { Play(stateName, -1, 0f); }

        public void Play(string stateName, int layer) { Play(stateName, layer, 0f); }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            stateStart = Time.time;
            stateTime = float.IsInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        public void Update(float deltaTime) { stateTime += deltaTime * speed; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { stateName = state ?? Entry, time = stateTime + (Time.time - stateStart) * speed }; }

        // The controller's trigger transitions as data, "state>trigger>next" (a prefab line's transitions=Idle>come>Shown|Shown>go>Idle);
        // the first state named is the entry state. A trigger that leads on from the current state moves there at once and is used up.
        [SerializeField] string[] transitions = new string[0];

        string Entry { get { return transitions.Length > 0 ? transitions[0].Split('>')[0] : null; } }

        public void SetTrigger(string name)
        {
            parameters[name] = true;
            foreach (string[] t in Array.ConvertAll(transitions, x => x.Split('>')))
                if (t.Length == 3 && t[0] == (state ?? Entry) && t[1] == name) { parameters.Remove(name); Play(t[2]); return; }
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }

        public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }

        public void SetFloat(string name, float value) { parameters[name] = value; }

        public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }

        public void SetInteger(string name, int value) { parameters[name] = value; }
    }
}
