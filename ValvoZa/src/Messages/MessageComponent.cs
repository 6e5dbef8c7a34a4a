using System;
using System.Collections;

namespace ValvoZa.Messages
{
    /// <summary>
    /// Base component used in composite pattern.
    /// </summary>
    [Serializable]
    public abstract class MessageComponent
    {
        public abstract Boolean IsLeaf { get; }
        public abstract IList ChildNodes { get; }
        public abstract Field Field { get; }
    }
}
