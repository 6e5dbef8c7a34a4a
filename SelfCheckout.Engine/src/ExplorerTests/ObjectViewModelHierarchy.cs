/*
 * Wraps a root object in an ObjectViewModel and exposes it as a read-only collection holding just
 * that one element, built once in the constructor.
 */
using System;
using System.Collections.ObjectModel;

namespace ExplorerTests
{
    public class ObjectViewModelHierarchy
    {
        private readonly ReadOnlyCollection<ObjectViewModel> _firstGeneration;
        private readonly ObjectViewModel _rootObject;

        public ObjectViewModelHierarchy(Object rootObject)
        {
            _rootObject = new ObjectViewModel(rootObject);
            // The collection holds only the root, and it is read-only, so nothing added later can
            // appear in it.
            _firstGeneration = new ReadOnlyCollection<ObjectViewModel>(new[] { _rootObject });
        }

        public ReadOnlyCollection<ObjectViewModel> FirstGeneration
        {
            get { return _firstGeneration; }
        }
    }
}
