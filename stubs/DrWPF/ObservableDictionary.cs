// Stand-in for Dr. WPF's ObservableDictionary, which no package registry serves here: a
// dictionary whose indexer bindings (such as ProgressValues[Present]) follow its sets. Only the
// members that the program calls.
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace DrWPF.Windows.Data
{
    /// <summary>
    /// Raises PropertyChanged for "Item[]" on each add or set, which refreshes every indexer
    /// binding on the dictionary.
    /// </summary>
    public class ObservableDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>, INotifyPropertyChanged
    {
        private readonly Dictionary<TKey, TValue> m_items = new Dictionary<TKey, TValue>();

        public event PropertyChangedEventHandler PropertyChanged;

        public TValue this[TKey key]
        {
            get { return m_items[key]; }
            set
            {
                m_items[key] = value;
                OnItemsChanged();
            }
        }

        public void Add(TKey key, TValue value)
        {
            m_items.Add(key, value);
            OnItemsChanged();
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => m_items.GetEnumerator();

        private void OnItemsChanged()
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
        }
    }
}
