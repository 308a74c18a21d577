// Stand-in for Unity's rendering, sound, effects and animation components: plain holders of the
// members the game calls. AudioSource prints the clip it plays; an Animator state has a length and
// may name an event method, sent to its object when the clip ends (Unity's animation events).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color;
    }

    public class MeshRenderer : Renderer
    {
        public string sortingLayerName;
        public int sortingOrder;
    }

    public class TextMesh : Component
    {
        public string text = "";
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play(bool withChildren = true) => isPlaying = true;
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
    }

    public class Animator : MonoBehaviour
    {
        readonly Dictionary<string, (float length, string clipEvent)> _states = new Dictionary<string, (float, string)>();
        string _state;
        float _time;

        /// <summary>Host: what the animator controller asset holds.</summary>
        public void AddState(string stateName, float length, string clipEvent = null) => _states[stateName] = (length, clipEvent);

        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (!_states.TryGetValue(stateName, out var state))
                return;
            _state = stateName;
            _time = normalizedTime * state.length;
        }

        void Update()
        {
            if (_state == null)
                return;
            _time += Time.deltaTime;
            var (length, clipEvent) = _states[_state];
            if (_time < length)
                return;
            _state = null;
            if (clipEvent != null)
                gameObject.SendMessage(clipEvent);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
