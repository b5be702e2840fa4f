// Stand-in for EnhancedUI's EnhancedScroller asset (EnhancedScroller, EnhancedScrollerCellView, IEnhancedScrollerDelegate):
// a working replacement that shows, top-down in a Container, the cell views of the rows inside its viewport and recycles them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
    }

    public class EnhancedScroller : MonoBehaviour
    {
        [NonSerialized] public IEnhancedScrollerDelegate Delegate;
        [SerializeField] RectTransform container;

        [NonSerialized] float scrollPosition;
        [NonSerialized] readonly List<float> sizes = new List<float>();
        [NonSerialized] readonly List<EnhancedScrollerCellView> visible = new List<EnhancedScrollerCellView>();
        [NonSerialized] readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();
        [NonSerialized] readonly Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView> prefabOf =
            new Dictionary<EnhancedScrollerCellView, EnhancedScrollerCellView>();

        // the child holding the cell views, made on first use when the scene gives none
        public RectTransform Container
        {
            get
            {
                if (container == null)
                {
                    var go = new GameObject("Container");
                    go.transform.SetParent(transform, false);
                    go.transform.sizeDelta = new Vector2(Viewport.sizeDelta.x, 0f);
                    container = go.transform;
                }
                return container;
            }
            set => container = value;
        }

        public float ScrollPosition
        {
            get => scrollPosition;
            set => SetScrollPositionImmediately(value);
        }

        RectTransform Viewport => (RectTransform)transform;

        // asks the delegate for the rows and their sizes, sizes the Container and shows the rows in view
        public void ReloadData()
        {
            sizes.Clear();
            int n = Delegate == null ? 0 : Delegate.GetNumberOfCells(this);
            float total = 0f;
            for (int i = 0; i < n; i++)
            {
                sizes.Add(Delegate.GetCellViewSize(this, i));
                total += sizes[i];
            }
            Container.sizeDelta = new Vector2(Viewport.sizeDelta.x, total);
            SetScrollPositionImmediately(scrollPosition);
        }

        // clamped to [0, Container height - viewport height]
        public void SetScrollPositionImmediately(float scrollPosition)
        {
            float max = Mathf.Max(0f, Container.sizeDelta.y - Viewport.sizeDelta.y);
            this.scrollPosition = Mathf.Clamp(scrollPosition, 0f, max);
            Layout();
        }

        // a recycled view cloned from the same prefab, else a new clone in the Container; active
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            recycled.RemoveAll(v => v == null);
            var view = recycled.Find(v => prefabOf.TryGetValue(v, out var p) && p == cellPrefab);
            if (view != null)
            {
                recycled.Remove(view);
            }
            else
            {
                view = Instantiate(cellPrefab, Container);
                prefabOf[view] = cellPrefab;
            }
            view.gameObject.SetActive(true);
            return view;
        }

        // recycles every visible view, then asks the delegate for each row overlapping the viewport, top-down
        void Layout()
        {
            foreach (var view in visible)
            {
                if (view == null) continue;
                view.gameObject.SetActive(false);
                recycled.Add(view);
            }
            visible.Clear();
            if (Delegate == null) return;

            float top = scrollPosition, bottom = scrollPosition + Viewport.sizeDelta.y;
            float offset = 0f;
            for (int i = 0; i < sizes.Count; offset += sizes[i], i++)
            {
                if (offset + sizes[i] <= top || offset >= bottom) continue;
                var view = Delegate.GetCellView(this, i, i);
                var rt = (RectTransform)view.transform;
                rt.sizeDelta = new Vector2(rt.sizeDelta.x, sizes[i]);
                rt.localPosition = new Vector3(rt.localPosition.x, scrollPosition - offset, rt.localPosition.z);
                rt.SetParent(Container, false);     // (re)parenting puts it last: rows in order among the Container's children
                visible.Add(view);
            }
        }
    }
}
