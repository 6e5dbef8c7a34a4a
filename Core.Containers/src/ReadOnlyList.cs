/*
 * Holds its own array of the elements, filled once in the constructor, so later changes to the
 * source sequence do not reach it. Indexing, Count and enumeration all read that array, and no
 * member writes to it after construction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Core.Containers.DebugViews;

namespace Core.Containers
{
    [DebuggerDisplay("Count = {Count}")]
    [DebuggerTypeProxy(typeof(ReadOnlyCollectionDebugView<>))]
    [Serializable]
    public class ReadOnlyList<T> : IReadOnlyList<T>
    {
        #region PRIVATE data

        private readonly T[] _elements;

        #endregion

        #region Constructors

        public ReadOnlyList(ReadOnlyList<T> readOnlyList)
        {
            // The other list's array is shared, not copied; this is possible because no member
            // ever writes to it. A null argument throws NullReferenceException.
            _elements = readOnlyList._elements;
        }

        public ReadOnlyList(T[] array)
        {
            _elements = new T[array.Length];
            // Copies the array so later writes to the caller's array are not seen here.
            Array.Copy(array, _elements, array.Length);
        }

        public ReadOnlyList(IEnumerable<T> enumerable)
        {
            // Collections size the array from Count and fill it with one CopyTo call.
            if (enumerable is ICollection<T> collection)
            {
                _elements = new T[collection.Count];
                collection.CopyTo(_elements, 0);
                return;
            }
            
            // Read-only collections also report their Count, so the array is allocated once and
            // filled by enumeration.
            if (enumerable is IReadOnlyCollection<T> roCollection)
            {
                _elements = new T[roCollection.Count];
                var i = 0;
                foreach (var element in roCollection)
                {
                    _elements[i++] = element;
                }
                return;
            }

            // Any other sequence is fully enumerated by ToArray; a null argument reaches this line
            // and ToArray throws ArgumentNullException.
            _elements = enumerable.ToArray();

        }

        #endregion

        #region INTERFACES

        public IEnumerator<T> GetEnumerator()
        {
            // The cast is needed because an array's public GetEnumerator is the non-generic one.
            return ((IEnumerable<T>)_elements).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _elements.GetEnumerator();
        }

        #endregion

        #region PROPERTIES

        public int Count => _elements.Length;

        public T this[int index] => _elements[index];

        #endregion
    }
}
