// Stand-in for EnhancedUI's SmallList<T> (from the EnhancedScroller asset): a plain wrapper over List<T>.
using System.Collections.Generic;

namespace EnhancedUI
{
    public class SmallList<T>
    {
        readonly List<T> items = new List<T>();

        public int Count => items.Count;

        public T this[int i]
        {
            get => items[i];
            set => items[i] = value;
        }

        public void Add(T item) => items.Add(item);
        public void Clear() => items.Clear();
    }
}
