using System;
using System.Collections.Generic;
using System.Linq;
namespace Coefficient.Jade
{
    /// <summary>
    /// A history buffer implementation for Undo/Redo or History Forward/Backward.
    /// </summary>
    public class HistoryBuffer
    {

        /// <summary>
        /// The pointer is -1 when the buffer is empty, and it can equal history.Count to mark a
        /// position past the last entry.
        /// </summary>
        int pointer = -1;
        List<string> history = new List<string>();
        int memberCapacity = 100;
        public string CurrentItem
        {
            get
            {
                //if pointer is less than zero, there is no items in memory
                //therefore return null
                if (pointer < 0)
                    return null;
                //if pointer is greater than history, we are at the end
                if (pointer >= history.Count)
                    return string.Empty;
                // A pointer of Count means past the end and reads as an empty string rather than
                // null.
                return history[pointer];
            }
        }

        public int Capacity
        {
            get { return memberCapacity; }
            // Lowering the capacity does not trim existing entries; only the next Add removes one
            // item at a time.
            set { memberCapacity = value; }
        }

        public void Up()
        {
            pointer--;
            // The pointer clamps to the range 0 to Count, so Count is reachable as the
            // past-the-end slot.
            ClampPointer();
        }

        public void Down()
        {
            pointer++;
            ClampPointer();
        }

        public void MoveToEnd()
        {
            if (history.Count > 0)
            {
                // The pointer is placed one past the last item, so calling Up next returns the
                // newest entry.
                pointer = history.Count;
            }
        }

        public void MoveToStart()
        {
            if (history.Count > 0)
            {
                pointer = 0;
            }
        }

        private void ClampPointer()
        {
            if (history.Count == 0)
            {
                pointer = -1;
                return;
            }
            pointer = pointer.EnsureBetween(0, history.Count);
        }

        public void Add(string item)
        {
            history.Add(item);
            // The oldest entry is dropped once the buffer grows past capacity; with 100 entries,
            // the 101st Add removes index 0.
            if (history.Count > memberCapacity)
            {
                history.RemoveAt(0);
            }
            MoveToEnd();
        }

        public void Clear()
        {
            history.Clear();
            // Clearing resets the pointer to -1, so CurrentItem returns null afterwards.
            ClampPointer();
        }
    }
}
