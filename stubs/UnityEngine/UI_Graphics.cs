// Stand-in for Unity's UI components (not here): plain state for texts, images, buttons, scroll views, canvases and raycasters.
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        private Color _color = new Color(1f, 1f, 1f, 1f);

        public virtual Color color { get { return _color; } set { _color = value; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        private string _text = "";

        public virtual string text { get { return _text; } set { _text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        private float _fillAmount = 1f;

        public Sprite sprite { get; set; }
        public bool preserveAspect { get; set; }
        public float fillAmount { get { return _fillAmount; } set { _fillAmount = Mathf.Clamp01(value); } }

        // Sizes the RectTransform to the sprite's pixel size.
        public void SetNativeSize()
        {
            // This stub only copies the sprite's rect size into sizeDelta; Unity also moves
            // anchorMax onto anchorMin and divides the size by the sprite's pixels per unit.
            var rt = transform as RectTransform;
            if (sprite != null && rt != null)
                rt.sizeDelta = new Vector2(sprite.rect.width, sprite.rect.height);
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class ScrollRect : UIBehaviour
    {
        // 0 = bottom, 1 = top of the content.
        public float verticalNormalizedPosition { get; set; }
    }

    // Lets a canvas take clicks (plain type, no raycasting).
    public class GraphicRaycaster : UIBehaviour
    {
    }
}

namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public bool overrideSorting { get; set; }
    }
}
