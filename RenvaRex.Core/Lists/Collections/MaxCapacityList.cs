/*
 * Keeps a bounded list when filled through Add by evicting the oldest item at the front to make
 * room, while each other IList member passes straight through to an inner List.
 */
using System.Collections;
using System.Collections.Generic;

namespace RenvaRex.Core.Lists.Collections
{
    public class MaxCapacityList<T> : IList<T>
    {
        private int maxCapacity;
        private List<T> internalList = new List<T>();

        public MaxCapacityList(int capacity)
        {
            // Zero or negative capacity is rejected, so Add always has room for at least the
            // newest item.
            if (capacity <= 0)
            {
                throw new System.ArgumentException("Capacity must be greater than zero.");
            }

            this.maxCapacity = capacity;

        }

        public int MaxCapacity
        {
            get { return this.maxCapacity; }

        }

        public int Count
        {
            get { return this.internalList.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public T this[int index]
        {
            get { return this.internalList[index]; }
            set { this.internalList[index] = value; }
        }

        public void Add(T item)
        {
            // When full, the item at index 0 is dropped before appending: with capacity 3 holding
            // a, b, c, adding d leaves b, c, d. RemoveAt(0) shifts every remaining item down one
            // place.
            if (this.internalList.Count >= this.maxCapacity)
            {
                this.internalList.RemoveAt(0);
            }
            this.internalList.Add(item);
        }

        public void Clear()
        {
            this.internalList.Clear();
        }

        public bool Contains(T item)
        {
            return this.internalList.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            this.internalList.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return this.internalList.GetEnumerator();
        }

        public int IndexOf(T item)
        {
            return this.internalList.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            this.internalList.Insert(index, item);
        }

        public bool Remove(T item)
        {
            return this.internalList.Remove(item);
        }

        public void RemoveAt(int index)
        {
            this.internalList.RemoveAt(index);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.internalList.GetEnumerator();
        }
    }
}
