// 引擎替身: 引擎自带组件 —— Camera, Light, Animator, Renderer, AudioSource, 碰撞体 (不画不响, 只记状态)
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        /// <summary>
        /// This is the screen ratio and is read-only here, whereas Unity's Camera.aspect can also
        /// be set.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        // 场景中第一个标记为 "MainCamera" 的启用摄像机
        public static Camera main
        {
            get
            {
                foreach (var g in EngineHost.s_objects.ToArray())
                    if (g.tag == "MainCamera" && g.Live)
                    {
                        var c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }

        // 视口坐标 (0..1, 0..1, 到摄像机的深度); 透视或正交
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float h = HalfHeight(l.z);
            if (h == 0) return new Vector3(0.5f, 0.5f, l.z);
            return new Vector3(0.5f + l.x / (2 * h * aspect), 0.5f + l.y / (2 * h), l.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            float h = HalfHeight(v.z);
            var l = new Vector3((v.x - 0.5f) * 2 * h * aspect, (v.y - 0.5f) * 2 * h, v.z);
            return transform.position + transform.rotation * l;
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            return ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
        }
        float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }
    }

    public class Light : Behaviour
    {
        public int cullingMask = -1;
    }

    // 记住淡入到的状态
    public class Animator : Behaviour
    {
        public string CurrentState { get; private set; }
        public void CrossFade(string stateName, float transitionDuration) { CurrentState = stateName; }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { CurrentState = stateName; }
        /// <summary>
        /// Does nothing, whereas Unity's Animator.Update advances the animator by deltaTime.
        /// CrossFade here also switches CurrentState at once, with no blend over
        /// transitionDuration.
        /// </summary>
        public void Update(float deltaTime) { }
    }

    public class Renderer : Component
    {
        Material m_material;
        public bool enabled = true;
        public Material sharedMaterial { get; set; }
        // 第一次读时复制出本渲染器自己的材质
        public Material material
        {
            get
            {
                if (m_material == null) m_material = sharedMaterial != null ? Instantiate(sharedMaterial) : new Material(Shader.Find("Standard")) { name = "Default-Material" };
                return m_material;
            }
            set { m_material = value; sharedMaterial = value; }
        }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, playOnAwake = true;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even for a clip that does not loop, whereas Unity
        /// clears it when such a clip finishes.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = Vector3.one;
    }

    public class MeshCollider : Collider { }
}
