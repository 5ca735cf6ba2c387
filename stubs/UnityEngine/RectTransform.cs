// Stand-in for Unity's RectTransform (engine not here): a UI transform with anchors, size and offsets (pivot at the centre).
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);

        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        // Edges relative to the anchors; moving one edge changes size and position.
        public Vector2 offsetMin
        {
            get => anchoredPosition - sizeDelta * 0.5f;
            set { var d = value - offsetMin; sizeDelta -= d; anchoredPosition += d * 0.5f; }
        }

        public Vector2 offsetMax
        {
            get => anchoredPosition + sizeDelta * 0.5f;
            set { var d = value - offsetMax; sizeDelta += d; anchoredPosition += d * 0.5f; }
        }

        // The size: the anchored share of the parent's rect plus sizeDelta.
        public Rect rect
        {
            get
            {
                var p = parent is RectTransform pr ? pr.rect : new Rect();
                float w = sizeDelta.x + p.width * (anchorMax.x - anchorMin.x);
                float h = sizeDelta.y + p.height * (anchorMax.y - anchorMin.y);
                return new Rect(-w / 2, -h / 2, w, h);
            }
        }
    }
}
