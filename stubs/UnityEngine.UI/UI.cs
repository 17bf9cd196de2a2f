// Stand-in for Unity's UI (UnityEngine.UI): the widgets keep their state (text, sprite, colour,
// texture, input) for the start's screen command; nothing is drawn or laid out.
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public bool raycastTarget { get; set; } = true;
        public RectTransform rectTransform => transform as RectTransform;
        /// <summary>
        /// Image and RawImage do not override this empty method here, unlike Unity, where they
        /// resize the RectTransform to their sprite's or texture's size.
        /// </summary>
        public virtual void SetNativeSize() { }
        public virtual float preferredWidth => rectTransform != null ? rectTransform.sizeDelta.x : 0f;
        public virtual float preferredHeight => rectTransform != null ? rectTransform.sizeDelta.y : 0f;
        /// <summary>
        /// Sets the alpha of color at once and ignores duration and ignoreTimeScale; Unity instead
        /// fades the CanvasRenderer's alpha over the duration and leaves color as it is.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color = new Color(color.r, color.g, color.b, alpha);
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string value = "";
        public virtual string text { get => value; set => this.value = value ?? ""; }
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
        public bool supportRichText { get; set; } = true;
        public bool resizeTextForBestFit { get; set; }
        public int resizeTextMinSize { get; set; } = 10;
        public int resizeTextMaxSize { get; set; } = 40;
    }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple = 0, Sliced = 1, Tiled = 2, Filled = 3 }
        public Sprite sprite { get; set; }
        /// <summary>
        /// Reading gives sprite and writing replaces sprite in this stub; in Unity overrideSprite
        /// is held apart, shown instead of sprite while it is not null, and setting it leaves
        /// sprite unchanged.
        /// </summary>
        public Sprite overrideSprite { get => sprite; set => sprite = value; }
        public Type type { get; set; }
        public float fillAmount { get; set; } = 1f;
        public bool preserveAspect { get; set; }
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
        public Rect uvRect { get; set; } = new Rect(0, 0, 1, 1);
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public class OnChangeEvent : UnityEvent<string> { }
        string value = "";
        public string text { get => value; set => this.value = value ?? ""; }
        public int characterLimit { get; set; }
        Text shown;
        /// <summary>The child Text that shows the input; made when the field has none.</summary>
        public Text textComponent
        {
            get
            {
                // Unity's getter only returns the assigned Text, which may be null; this one looks
                // for a Text on the field's object or its children, inactive ones included, and
                // otherwise makes a child named Text.
                if (shown == null) shown = GetComponentInChildren<Text>(true);
                if (shown == null)
                {
                    var child = new GameObject("Text");
                    child.transform.SetParent(transform, false);
                    shown = child.AddComponent<Text>();
                }
                return shown;
            }
            set => shown = value;
        }
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();
    }
}

namespace UnityEngine
{
    public enum TextAnchor { UpperLeft = 0, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
    public class BaseEventData { }
    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
    }
    public interface IEventSystemHandler { }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [System.Serializable]
    public class UnityEvent
    {
        event UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void RemoveListener(UnityAction call) => calls -= call;
        public void RemoveAllListeners() => calls = null;
        public void Invoke() => calls?.Invoke();
    }

    [System.Serializable]
    public abstract class UnityEvent<T0>
    {
        event UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) => calls += call;
        public void RemoveListener(UnityAction<T0> call) => calls -= call;
        public void RemoveAllListeners() => calls = null;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }
    /// <summary>A UI root: the screen command lists the active children of a Canvas as panels.</summary>
    public sealed class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
        public int sortingOrder { get; set; }
    }
}
