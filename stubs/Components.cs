// Stand-in for Unity's rendering, animation and audio components (UnityEngine.SpriteRenderer, Sprite,
// Camera, Animator, AudioSource, AudioClip) and the UI (UnityEngine.UI.Text, Image). Nothing is drawn
// or heard: they keep their values for the scripts, the host and the tests to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public int sortingOrder;
    }

    /// <summary>An orthographic camera whose view is 10 high and 16:9 wide around it.</summary>
    public class Camera : Behaviour
    {
        public static Camera main => Engine.Active().Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        /// <summary>The camera rendering now, set for OnWillRenderObject.</summary>
        public static Camera current { get; internal set; }

        internal bool Sees(Vector3 point) =>
            Mathf.Abs(point.x - transform.position.x) <= 5 * 16 / 9f && Mathf.Abs(point.y - transform.position.y) <= 5;
    }

    /// <summary>Keeps its parameters; it has no clips, so a trigger stays set until reset.</summary>
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetTrigger(string name) => parameters[name] = true;

        public void ResetTrigger(string name) => parameters[name] = false;

        public void SetBool(string name, bool value) => parameters[name] = value;

        public bool GetBool(string name) => parameters.TryGetValue(name, out var value) && value is true;

        public void SetInteger(string name, int value) => parameters[name] = value;

        public int GetInteger(string name) => parameters.TryGetValue(name, out var value) ? (int)value : 0;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;

        /// <summary>Every clip played, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }
}
