// Stand-in for the Unity engine's UI, events, sound, TextMesh Pro and DOTween: no drawing, no device.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
    }

    /// <summary>No device: what it plays, unless muted, is logged, e.g. "sound: Click".</summary>
    public sealed class AudioSource : Behaviour
    {
        public bool mute { get; set; }

        public AudioClip clip { get; set; }

        public void Play() => PlayOneShot(clip);

        public void PlayOneShot(AudioClip clip)
        {
            if (!mute && clip != null)
                Debug.Log("sound: " + clip.name);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) => calls.Add(call);

        public void RemoveListener(UnityAction call) => calls.RemoveAll(existing => existing == call);

        public void RemoveAllListeners() => calls.Clear();

        /// <summary>Listeners added or removed during a call take effect from the next one.</summary>
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToList())
                call();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }

        public Color color { get; set; } = new Color(1, 1, 1, 1);

        public bool preserveAspect { get; set; }

        public float fillAmount { get; set; } = 1;
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public bool interactable { get; set; } = true;

        public class ButtonClickedEvent : UnityEvent
        {
        }
    }

    public class HorizontalLayoutGroup : MonoBehaviour
    {
    }

    public class VerticalLayoutGroup : MonoBehaviour
    {
    }

    /// <summary>No layout engine here: it does nothing.</summary>
    public static class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class TMP_InputField : UnityEngine.MonoBehaviour
    {
        public string text { get; set; } = "";
    }
}

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>Tweens advance with the frames.</summary>
    public static class DOTween
    {
        internal static readonly List<Tween> active = new List<Tween>();

        public static Sequence Sequence() => Play(new Sequence());

        public static Tween DOFade(this UnityEngine.CanvasGroup target, float endValue, float duration)
        {
            return Play(new Tween(() => target.alpha, alpha => target.alpha = alpha, endValue, duration));
        }

        private static T Play<T>(T tween) where T : Tween
        {
            active.Add(tween);
            return tween;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Tween tween in active.ToList())
            {
                if (tween.Advance(deltaTime))
                    active.Remove(tween);
            }
        }
    }

    public class Tween
    {
        private readonly System.Func<float> getter;
        private readonly System.Action<float> setter;
        private readonly float endValue;
        private readonly float duration;
        private float startValue;
        private float elapsed = -1;
        private TweenCallback onComplete;

        internal Tween()
        {
        }

        internal Tween(System.Func<float> getter, System.Action<float> setter, float endValue, float duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
        }

        public Tween OnComplete(TweenCallback action)
        {
            onComplete = action;
            return this;
        }

        /// <summary>True once finished; the start value is read on the first step.</summary>
        internal virtual bool Advance(float deltaTime)
        {
            if (elapsed < 0)
            {
                startValue = getter();
                elapsed = 0;
            }
            elapsed += deltaTime;
            // The value moves linearly with time here, unlike DOTween, whose default ease is
            // OutQuad.
            float t = duration > 0 ? UnityEngine.Mathf.Lerp(0, 1, elapsed / duration) : 1;
            setter(startValue + (endValue - startValue) * t);
            return t >= 1 && Complete();
        }

        protected bool Complete()
        {
            try
            {
                onComplete?.Invoke();
            }
            catch (System.Exception exception)
            {
                UnityEngine.Debug.LogException(exception);
            }
            return true;
        }
    }

    /// <summary>Plays its tweens one after another.</summary>
    public sealed class Sequence : Tween
    {
        private readonly List<Tween> tweens = new List<Tween>();

        public Sequence Append(Tween tween)
        {
            DOTween.active.Remove(tween);
            tweens.Add(tween);
            return this;
        }

        public Sequence Play() => this;

        internal override bool Advance(float deltaTime)
        {
            while (tweens.Count > 0)
            {
                if (!tweens[0].Advance(deltaTime))
                    return false;
                tweens.RemoveAt(0);
                deltaTime = 0;
            }
            return Complete();
        }
    }
}
