// Stand-in for the UnityEngine components Camera, Animator, AudioSource, Renderer,
// SkinnedMeshRenderer, MeshRenderer, LineRenderer and CanvasGroup, part of the headless engine
// stand-in. They hold what is set on them; nothing is drawn, animated or played.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        // The first enabled Camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Camera c in Engine.cameras)
                {
                    if (!c.destroyed && c.m_Enabled && c.gameObjectField.activeInHierarchy && c.gameObjectField.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                }
                return null;
            }
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        private readonly HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value)
        {
            // Accepts any name and never logs, whereas Unity's Animator warns when its controller
            // has no such parameter; nothing here reads the value back.
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            // The name stays in the set for good, whereas Unity clears a trigger once a transition
            // consumes it.
            triggers.Add(name);
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField]
        private AudioClip m_Clip;
        [SerializeField]
        private bool m_Loop;
        private bool playing;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        // Playing from Play() until Stop(), while the source is active and enabled.
        public bool isPlaying { get { return playing && isActiveAndEnabled; } }

        public void Play()
        {
            // The source stays playing until Stop, even when the clip does not loop, whereas
            // Unity's isPlaying turns false once a non-looping clip ends.
            playing = m_Clip != null;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class Renderer : Component
    {
        [SerializeField]
        internal bool m_Enabled = true;
        [SerializeField]
        private Material[] m_Materials = { new Material("Default-Material") };
        // Unity gives each renderer its own copies once .materials is read.
        private bool instanced;

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])m_Materials.Clone();
            }
            set
            {
                m_Materials = (Material[])value.Clone();
                instanced = true;
            }
        }

        private void Instance()
        {
            if (instanced)
            {
                return;
            }
            instanced = true;
            for (int i = 0; i < m_Materials.Length; i++)
            {
                if (m_Materials[i] != null)
                {
                    Material copy = new Material(m_Materials[i]);
                    copy.name = m_Materials[i].name + " (Instance)";
                    m_Materials[i] = copy;
                }
            }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        [SerializeField]
        private Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Length)
            {
                Debug.LogError("LineRenderer.SetPosition index out of bounds!");
                return;
            }
            m_Positions[index] = position;
        }
    }

    public class CanvasGroup : Behaviour
    {
        [SerializeField]
        private float m_Alpha = 1f;

        public float alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = Mathf.Clamp01(value); }
        }
    }
}
