/*
 * Keeps every entry twice: a Dictionary for lookups by key and a List of pairs for order and
 * position. Each mutating method updates both, so they hold the same keys and values. Reads by key
 * use the map, while IndexOf, Remove by key and the key setter scan the list. Keys and Values
 * return new lists, so later changes do not show in them. The explicit interface members pass the
 * non-generic and pair-based calls to these methods, casting their object arguments to TKey and
 * TValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Jaltetor.TechWriter.Common
{
	/// <summary>
	/// A dictionary that keeps its entries in insertion order and can be indexed by position.
	/// </summary>
	public class OrderedDictionary<TKey, TValue> : IOrderedDictionary<TKey, TValue>
	{
		private readonly Dictionary<TKey, TValue> mMap = new Dictionary<TKey, TValue>();
		private readonly List<KeyValuePair<TKey, TValue>> mList = new List<KeyValuePair<TKey, TValue>>();

		/// <summary>
		/// Appends the entry and returns its position; throws on a duplicate key.
		/// </summary>
		public int Add(TKey key, TValue value)
		{
			// The map is written first, so a duplicate key throws before the list changes and the
			// two stores stay in step.
			mMap.Add(key, value);
			mList.Add(new KeyValuePair<TKey, TValue>(key, value));
			return mList.Count - 1;
		}

		public void Insert(int index, TKey key, TValue value)
		{
			// The index is checked before any write; an index equal to Count appends.
			if (index < 0 || index > mList.Count)
				throw new ArgumentOutOfRangeException("index");
			mMap.Add(key, value);
			mList.Insert(index, new KeyValuePair<TKey, TValue>(key, value));
		}

		public void RemoveAt(int index)
		{
			// The key is read from the list first, so a bad index throws there before the map is
			// touched.
			mMap.Remove(mList[index].Key);
			mList.RemoveAt(index);
		}

		public bool Remove(TKey key)
		{
			int index = IndexOf(key);
			if (index < 0)
				return false;
			RemoveAt(index);
			return true;
		}

		public int IndexOf(TKey key)
		{
			// Linear scan that returns -1 when the key is absent. It uses the same default
			// comparer as the map, so both agree on which keys are equal.
			return mList.FindIndex(pair => EqualityComparer<TKey>.Default.Equals(pair.Key, key));
		}

		public TValue this[int index]
		{
			get { return mList[index].Value; }
			set
			{
				// The key keeps its place and only the value is replaced in both stores, so the
				// order does not change.
				TKey key = mList[index].Key;
				mList[index] = new KeyValuePair<TKey, TValue>(key, value);
				mMap[key] = value;
			}
		}

		/// <summary>
		/// Setting a new key appends it.
		/// </summary>
		public TValue this[TKey key]
		{
			get { return mMap[key]; }
			set
			{
				// A known key keeps its position: setting a key held at position 2 replaces the
				// value at 2, while an unknown key goes to the end.
				int index = IndexOf(key);
				if (index < 0)
					Add(key, value);
				else
					this[index] = value;
			}
		}

		public bool ContainsKey(TKey key)
		{
			return mMap.ContainsKey(key);
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			return mMap.TryGetValue(key, out value);
		}

		public int Count
		{
			get { return mList.Count; }
		}

		public ICollection<TKey> Keys
		{
			// ConvertAll builds a new list on each call, in insertion order.
			get { return mList.ConvertAll(pair => pair.Key); }
		}

		public ICollection<TValue> Values
		{
			get { return mList.ConvertAll(pair => pair.Value); }
		}

		public void Clear()
		{
			mMap.Clear();
			mList.Clear();
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			return mList.GetEnumerator();
		}

		#region Explicit interface members

		void IDictionary<TKey, TValue>.Add(TKey key, TValue value) { Add(key, value); }
		bool ICollection<KeyValuePair<TKey, TValue>>.IsReadOnly { get { return false; } }
		void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item) { Add(item.Key, item.Value); }
		bool ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item) { return mList.Contains(item); }
		void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int index) { mList.CopyTo(array, index); }
		/// <summary>
		/// The whole pair, value included, must match before the key is removed; the right key with
		/// another value returns false.
		/// </summary>
		bool ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item) { return mList.Contains(item) && Remove(item.Key); }
		IEnumerator IEnumerable.GetEnumerator() { return mList.GetEnumerator(); }

		object IOrderedDictionary.this[int index] { get { return this[index]; } set { this[index] = (TValue)value; } }
		void IOrderedDictionary.Insert(int index, object key, object value) { Insert(index, (TKey)key, (TValue)value); }
		/// <summary>
		/// Enumerates a copy held in a non-generic OrderedDictionary, which keeps the insertion
		/// order; changes made during the loop do not affect the copy.
		/// </summary>
		IDictionaryEnumerator IOrderedDictionary.GetEnumerator() { return ToHashtable().GetEnumerator(); }
		object IDictionary.this[object key] { get { return this[(TKey)key]; } set { this[(TKey)key] = (TValue)value; } }
		ICollection IDictionary.Keys { get { return mList.ConvertAll(pair => pair.Key); } }
		ICollection IDictionary.Values { get { return mList.ConvertAll(pair => pair.Value); } }
		bool IDictionary.IsReadOnly { get { return false; } }
		bool IDictionary.IsFixedSize { get { return false; } }
		void IDictionary.Add(object key, object value) { Add((TKey)key, (TValue)value); }
		/// <summary>
		/// The type test keeps null, or a key of another type, from reaching the cast, so such keys
		/// give false.
		/// </summary>
		bool IDictionary.Contains(object key) { return key is TKey && ContainsKey((TKey)key); }
		IDictionaryEnumerator IDictionary.GetEnumerator() { return ToHashtable().GetEnumerator(); }
		void IDictionary.Remove(object key) { Remove((TKey)key); }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)mList).CopyTo(array, index); }
		bool ICollection.IsSynchronized { get { return false; } }
		/// <summary>
		/// The dictionary itself serves as the lock object.
		/// </summary>
		object ICollection.SyncRoot { get { return this; } }

		private System.Collections.Specialized.OrderedDictionary ToHashtable()
		{
			System.Collections.Specialized.OrderedDictionary result = new System.Collections.Specialized.OrderedDictionary();
			foreach (KeyValuePair<TKey, TValue> pair in mList)
				result.Add(pair.Key, pair.Value);
			return result;
		}

		#endregion
	}
}
