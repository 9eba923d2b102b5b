/*
 * Generic dictionary that keeps entry order: it adds positional Insert to IDictionary, and its
 * TValue-typed index hides the object-typed positional indexer of the non-generic
 * IOrderedDictionary.
 */
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Jaltetor.TechWriter.Common
{
    public interface IOrderedDictionary<TKey, TValue> : IOrderedDictionary, IDictionary<TKey, TValue>
    {
        int Add(TKey key, TValue value);

        void Insert(int index, TKey key, TValue value);

        new TValue this[int index]
        {
            get;
            set;
        }
    }
}
