/*
 * Stores items with integer weights and picks one at random in proportion to its weight. Each
 * entry keeps its own Frequency and a running Total covering it and all earlier entries, and Pick
 * binary-searches those Totals with a random draw. Edits rehash the totals at once unless
 * BeginUpdate was called. EndUpdate clears that state and rehashes, and Pick throws in between
 * because stale totals would mislead the search.
 */
namespace Coefficient.Jade {
  public class FrequencyTable<T> : System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T, int>>	{
    /// <summary>
    /// Total is cumulative: with frequencies 4, 1, 3 the entries hold Totals 4, 5, 8.
    /// </summary>
    private struct FrequencyItem {
      public int Frequency;
      public int Total;
      public T Item;
    }

    System.Collections.Generic.List<FrequencyItem> items = new System.Collections.Generic.List<FrequencyItem>();

    int memberTotal;
    public int Total { get {return memberTotal;} }

    bool memberUpdating;
    public bool Updating { get { return memberUpdating;} }
    public int Count     { get { return items.Count;	  } }

    public bool Contains(T item) {
      foreach(FrequencyItem x in items) {
        if(x.Item.Equals(item)) {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Appends without looking for an equal item, so duplicates become separate entries; the new
    /// Total extends the last entry's, e.g. last Total 5 plus frequency 3 gives 8.
    /// </summary>
    public void Add(T item, int frequency) {
      if(frequency < 1) {
        throw new System.ArgumentException("frequency argument must be within the range of 1-(2^31).");
      }

      FrequencyItem x = new FrequencyItem();
      x.Item          = item;
      x.Frequency     = frequency;

      if(items.Count > 0) {
        x.Total = items[items.Count - 1].Total + frequency;
      }
      else {
        x.Total = x.Frequency;
      }

      memberTotal += frequency;
      items.Add(x);
    }

    public void Remove(T item) {
      // Removes every equal entry, not just the first; i-- revisits the index the next entry has
      // shifted into.
      for(int i = 0; i < items.Count; i++) {
        if(items[i].Item.Equals(item)) {
          items.RemoveAt(i);
          i--;
        }
      }

      if(!memberUpdating) {
        RehashList();
      }
    }

    public void ModifyFrequency(T item, int frequency) {
      if(frequency < 1) {
        throw new System.ArgumentException("frequency argument must be within the range of 1-(2^31).");
      }

      // Only the first equal entry changes; the finally block rehashes even when nothing matched,
      // and an unmatched item is not added.
      try {
        for(int i = 0; i < items.Count; i++) {
          // FrequencyItem is a struct, so the changed copy must be written back into the list or
          // the edit is lost.
          FrequencyItem x = items[i];
          
          if(x.Item.Equals(item)) {
            x.Frequency          = frequency;
            items[i]             = x;

            return;
          }
        }
      }
      finally {
        if(!memberUpdating) {
          RehashList();
        }
      }
    }

    public void IncrementFrequency(T item) {
      IncrementFrequency(item, 1);
    }

    /// <summary>
    /// Adds by to the first equal entry's frequency; if none matches, the item is added with
    /// frequency by, which Add rejects when by is below 1.
    /// </summary>
    public void IncrementFrequency(T item, int by) {
      try {
        for(int i = 0; i < items.Count; i++) {
          FrequencyItem x = items[i];
          
          if(x.Item.Equals(item)) {
            x.Frequency      = x.Frequency + by;
            items[i] = x;

            return;
          }
        }

        // The value was not found, add it as a new item.
        Add(item, by);
      }
      finally {
        if(!memberUpdating) {
          RehashList();
        }
      }
    }

    /// <summary>
    /// Rebuilds each running Total in list order and resets the grand total, e.g. frequencies 4, 1,
    /// 3 give 4, 5, 8 and Total 8.
    /// </summary>
    private void RehashList() {
      int total = 0;

      for(int i=0; i < items.Count; i++) {
        total    += items[i].Frequency;
        FrequencyItem x   = items[i];
        x.Total = total;
        items[i] = x;
      }

      memberTotal = total;
    }

    System.Random rnd = new System.Random(System.Environment.TickCount);
    public T Pick() {
      return Pick(rnd);
    }

    public T Pick(System.Random random) {
      if(memberUpdating) {
        throw new System.Exception("List if currently locked for updating, use EndUpdate() to unlock the list first.");
      }
      
      // An empty table returns default(T) rather than throwing, so a null or zero result can mean
      // no items.
      if(items.Count == 0) {
        return default(T);
      }

      if(items.Count == 1) {
        return items[0].Item;
      }

      // draw lies in 1..Total. An entry owns the range Total-Frequency+1..Total, so with totals
      // 2, 5, 10 a draw of 4 picks the second entry.
      int draw = random.Next(1, memberTotal + 1);
      // upper is exclusive. Trace with totals 2, 5, 10 and draw 9: mid 1 owns 3..5, 9 is higher so
      // lower becomes 1; mid 2 owns 6..10 and is picked.
      int lower = 0;
      int mid   = 0;
      int upper = items.Count;
      bool selectedItemFound = false;
      FrequencyItem selectedItem = new FrequencyItem();

      while(!selectedItemFound) {
        // integer division floors any fractial.
        mid          = lower + ((upper - lower) / 2);
        selectedItem = items[mid];

        selectedItemFound = (draw <= selectedItem.Total) && 
          !(draw < selectedItem.Total - (selectedItem.Frequency - 1));
        
        if(!selectedItemFound) {
          if(draw > selectedItem.Total) {
            lower = mid;
          }
          else {
            upper = mid;
          }
        }
      }

      return selectedItem.Item;
    }

    /// <summary>
    /// Defers rehashing in Remove, ModifyFrequency and IncrementFrequency until EndUpdate; Pick
    /// throws meanwhile.
    /// </summary>
    public void BeginUpdate() {
      memberUpdating = true;
    }
	
    public void EndUpdate() {
      memberUpdating = false;
      RehashList();
    }

    public void Clear() {
      items.Clear();
      memberTotal = 0;
    }

    public void ReSeed(int seed) {
      rnd = new System.Random(seed);
    }

    #region Enumeration members

    /// <summary> Returns an enumerator which enumerates pairs of
    /// inner items and their frequencies. </summary>
    public System.Collections.Generic.IEnumerator<System.Collections.Generic.KeyValuePair<T, int>> GetEnumerator() {
      // Yields each entry's own frequency, not its running Total, in insertion order with
      // duplicates listed separately.
      foreach(FrequencyItem item in items) {
        yield return new System.Collections.Generic.KeyValuePair<T,int>(item.Item, item.Frequency);
      }
    }

    /// <summary> Returns the same enumerator as the generic GetEnumerator(). </summary>
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
      return GetEnumerator();
    }
    #endregion
  }
}
