// A stand-in for the C5 collections library's ArrayList<T>, written here with only the members
// SOLVINIX.Web calls. The work is done by a List<T>.
using System.Collections;
using System.Collections.Generic;

namespace C5
{
    /// <summary>
    /// A list that can also serve as a stack: Push, Pop and Last act on its end.
    /// </summary>
    /// <typeparam name="T">The type of the items</typeparam>
    public class ArrayList<T> : IEnumerable<T>
    {
        private readonly List<T> items;

        /// <summary>
        /// Create an empty list
        /// </summary>
        public ArrayList()
        {
            items = new List<T>();
        }

        /// <summary>
        /// Create an empty list with room for the given number of items
        /// </summary>
        /// <param name="capacity">The starting capacity</param>
        public ArrayList(int capacity)
        {
            items = new List<T>(capacity);
        }

        /// <summary>
        /// Get items count
        /// </summary>
        public int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Get whether the list has no item
        /// </summary>
        public bool IsEmpty
        {
            get { return items.Count == 0; }
        }

        /// <summary>
        /// Get the item at an index
        /// </summary>
        /// <param name="index">The index of the item</param>
        public T this[int index]
        {
            get { return items[index]; }
        }

        /// <summary>
        /// Get the last item. The list must not be empty.
        /// </summary>
        public T Last
        {
            get { return items[items.Count - 1]; }
        }

        /// <summary>
        /// Append an item at the end
        /// </summary>
        public void Add(T item)
        {
            items.Add(item);
        }

        /// <summary>
        /// Append all items of a sequence at the end, in their order
        /// </summary>
        public void AddAll(IEnumerable<T> sequence)
        {
            items.AddRange(sequence);
        }

        /// <summary>
        /// Remove all items
        /// </summary>
        public void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// Push an item on the end, the top of the stack
        /// </summary>
        public void Push(T item)
        {
            items.Add(item);
        }

        /// <summary>
        /// Remove and return the last item. The list must not be empty.
        /// </summary>
        public T Pop()
        {
            var item = Last;
            items.RemoveAt(items.Count - 1);
            return item;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
