// Stand-in for Unity's UnityEngine.UI (Graphic, Image, Text, RawImage, Slider, layout groups, ScrollRect): state only,
// nothing is drawn; layout groups place their active children in a row or column, ScrollRect moves its content.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Slider : Behaviour
    {
        [Serializable]
        public class SliderEvent : UnityEvent<float> { }

        public float minValue = 0f;
        public float maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        float m_Value;

        // as Unity's: clamped, and onValueChanged is invoked when the value changes
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public void SetValueWithoutNotify(float input) => m_Value = Mathf.Clamp(input, minValue, maxValue);
    }

    [Serializable]
    public class RectOffset
    {
        public int left, right, top, bottom;
    }

    // lays out when asked and, as Unity's canvas rebuild does, once a frame
    public abstract class HorizontalOrVerticalLayoutGroup : Behaviour, IFrameTick
    {
        public RectOffset padding = new RectOffset();
        public float spacing;

        void IFrameTick.Tick()
        {
            if (enabled) Layout();
        }

        internal abstract void Layout();

        // the active children one after another from the group's left (or top) edge, inside its rect centred on its position
        internal void Place(bool horizontal)
        {
            var rt = (RectTransform)transform;
            float start = horizontal ? padding.left : padding.top;
            float half = (horizontal ? rt.sizeDelta.x : rt.sizeDelta.y) / 2f;
            foreach (var child in rt.children)
            {
                if (!child.gameObject.activeSelf || !(child is RectTransform c)) continue;
                float size = horizontal ? c.sizeDelta.x : c.sizeDelta.y;
                Vector3 p = c.localPosition;
                if (horizontal) p.x = start + size / 2f - half;
                else p.y = half - (start + size / 2f);
                c.localPosition = p;
                start += size + spacing;
            }
        }
    }

    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public void CalculateLayoutInputHorizontal() { }
        public void SetLayoutHorizontal() => Layout();
        internal override void Layout() => Place(true);
    }

    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public void CalculateLayoutInputVertical() => Layout();
        internal override void Layout() => Place(false);
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
        float normalized = 1f;

        // 1 = top, 0 = bottom; the viewport is the ScrollRect's own rect
        public float verticalNormalizedPosition
        {
            get => normalized;
            set
            {
                normalized = Mathf.Clamp01(value);
                if (content == null) return;
                float range = Mathf.Max(0f, content.sizeDelta.y - ((RectTransform)transform).sizeDelta.y);
                Vector3 p = content.localPosition;
                p.y = (1f - normalized) * range;
                content.localPosition = p;
            }
        }
    }
}
