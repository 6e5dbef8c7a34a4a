/*
 * Walks a configuration Node tree along a slash-separated path. IsPathValid reports failure as
 * false. GetPathNode throws ArgumentException under the same conditions and otherwise returns the
 * node it reaches.
 */
namespace SelfCheckout.Tools.Helpers
{
    using System;
    using Core.Configuration;

    public static class NodeExtensions
    {
        public static bool IsPathValid(this Node root, string path)
        {
            string[] splittedPath;

            // A null root, or one without children, rejects every path before any segment is
            // checked.
            if (root == null || !root.HasChildren)
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(path))
            {
                return false;
            }

            // Empty segments from leading, trailing or doubled slashes are looked up as empty
            // names.
            splittedPath = path.Split('/');
            if (splittedPath.Length == 0)
            {
                return false;
            }

            // Each segment must exist under the current node. For example, "a/b" resolves
            // root["a"] and then that node's "b".
            foreach (string pathSegemnt in splittedPath)
            {
                if (root.HasNode(pathSegemnt))
                {
                    root = root[pathSegemnt];
                }
                else
                {
                    return false;
                }
            }

            return true;
        }

        public static Node GetPathNode(this Node root, string path)
        {
            if (root == null || !root.HasChildren)
            {
                throw new ArgumentException();
            }

            if (string.IsNullOrWhiteSpace(path))
            {
                throw new ArgumentException();
            }

            string[] splittedPath = path.Split('/');
            if (splittedPath.Length == 0)
            {
                throw new ArgumentException();
            }

            foreach (string pathSegemnt in splittedPath)
            {
                if (root.HasNode(pathSegemnt))
                {
                    // Only the local parameter is reassigned, so the caller's node is unchanged.
                    root = root[pathSegemnt];
                }
                else
                {
                    throw new ArgumentException();
                }
            }

            return root;
        }
    }
}
