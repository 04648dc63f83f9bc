// The Unity engine's stand-in: Animation, AnimationClip/State, Animator and its controllers (state only; nothing is drawn).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public string name { get; set; }
        public AnimationClip clip { get; internal set; }
        public float speed { get; set; } = 1f;
        /// <summary>
        /// Here time is only a starting offset that playing never advances, while in Unity it is
        /// the state's current time and runs on as the clip plays.
        /// </summary>
        public float time { get; set; }
        public bool enabled { get; set; }
        public float length { get { return clip == null ? 0f : clip.length; } }
    }

    /// <summary>Legacy animation: keeps its clips and which one plays; time runs on the frame clock.</summary>
    public class Animation : Behaviour
    {
        readonly List<AnimationState> m_states = new List<AnimationState>();
        AnimationClip m_clip;
        AnimationState m_playing;
        float m_startTime;

        /// <summary>The default clip; a placeholder (missing art) has a blank one named after its object.</summary>
        public AnimationClip clip
        {
            get
            {
                if (m_clip == null && m_gameObject != null && m_gameObject.IsPlaceholder)
                    clip = new AnimationClip { name = m_gameObject.name };
                return m_clip;
            }
            set { m_clip = value; if (value != null && GetState(value.name) == null) AddClip(value, value.name); }
        }
        public bool isPlaying { get { return m_playing != null && IsRunning(m_playing); } }

        AnimationState GetState(string name) { return m_states.FirstOrDefault(s => s.name == name); }
        bool IsRunning(AnimationState s) { return (Time.time - m_startTime) * System.Math.Abs(s.speed) + s.time < s.length; }

        /// <summary>The state of a clip; a name not added yet gets a blank clip (missing art).</summary>
        public AnimationState this[string name]
        {
            get
            {
                AnimationState s = GetState(name);
                if (s == null) m_states.Add(s = new AnimationState { name = name, clip = new AnimationClip { name = name } });
                return s;
            }
        }
        public void AddClip(AnimationClip clip, string newName)
        {
            if (clip == null) return;
            AnimationState s = GetState(newName);
            if (s != null) s.clip = clip; else m_states.Add(new AnimationState { name = newName, clip = clip });
        }
        public void RemoveClip(string clipName) { m_states.RemoveAll(s => s.name == clipName); }
        public AnimationClip GetClip(string name) { return GetState(name)?.clip; }

        public bool Play() { AnimationClip c = clip; return c != null && Play(m_states.FirstOrDefault(s => s.clip == c)?.name ?? c.name); }
        /// <summary>
        /// A name never added is played on a blank clip and true comes back, unlike Unity, whose
        /// Play answers false for a clip the component does not have.
        /// </summary>
        public bool Play(string animation)
        {
            if (string.IsNullOrEmpty(animation)) return false;
            m_playing = this[animation];
            m_playing.enabled = true;
            m_startTime = Time.time;
            return true;
        }
        public bool IsPlaying(string name) { return m_playing != null && m_playing.name == name && IsRunning(m_playing); }
        public void Stop() { if (m_playing != null) m_playing.enabled = false; m_playing = null; }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
    }

    public class AnimationClipPair
    {
        public AnimationClip originalClip;
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        RuntimeAnimatorController m_controller;
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_controller; }
            set { m_controller = value; animationClips = value == null ? new AnimationClip[0] : value.animationClips; }
        }
        /// <summary>
        /// Only originalClip is filled in each pair; the override clips that Unity's pairs carry
        /// are not kept here.
        /// </summary>
        public AnimationClipPair[] clips { get { return animationClips.Select(c => new AnimationClipPair { originalClip = c }).ToArray(); } }
    }

    public struct AnimatorStateInfo
    {
        internal string m_name;
        public bool IsName(string name) { return m_name == name || (m_name != null && m_name.EndsWith("." + name)); }
    }

    /// <summary>Mecanim animator: remembers the state last played.</summary>
    public class Animator : Behaviour
    {
        RuntimeAnimatorController m_controller;
        AnimatorStateInfo m_state;

        /// <summary>A placeholder (missing art) has a controller with one blank clip named after its object.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get
            {
                if (m_controller == null && m_gameObject != null && m_gameObject.IsPlaceholder)
                    m_controller = new RuntimeAnimatorController { name = m_gameObject.name, animationClips = new[] { new AnimationClip { name = m_gameObject.name } } };
                return m_controller;
            }
            set { m_controller = value; }
        }
        public void Play(string stateName) { Play(stateName, -1); }
        /// <summary>
        /// The layer is ignored and any name is taken as the current state, even one the controller
        /// lacks.
        /// </summary>
        public void Play(string stateName, int layer)
        {
            m_state = new AnimatorStateInfo { m_name = stateName };
        }
        public void StopPlayback() { m_state = new AnimatorStateInfo(); }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return m_state; }
    }
}
