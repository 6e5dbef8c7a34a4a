using System;
using Core.Configuration;


namespace SelfCheckout.Engine.Helpers
{
    public static class NodeExtensions
    {
        /// <summary>
        /// Check if path is valid sequence of nodes in the specified node
        /// </summary>
        /// <param name="root">node from which the configuration is to be analyzed</param>
        /// <param name="path"> node path using '/' as a separator</param>
        public static bool IsPathValid(this Node root, string path)
        {
            if(root == null || !root.HasChildren) return false;
            if (string.IsNullOrWhiteSpace(path)) return false;

            var nodes = path.Split('/');
            if (nodes.Length == 0) return false;

            foreach (var nodeString in nodes)
                if (root.HasNode(nodeString)) root = root[nodeString];
                else return false;

            return true;
        }

        /// <summary>
        /// Returns node by path <see cref="IsPathValid"/> . If path doesn't exist ArgumentException will be thrown
        /// </summary>
        /// <param name="root">node from which the configuration is to be analyzed</param>
        /// <param name="path"> node path using '/' as a separator</param>
        public static Node GetPathNode(this Node root, string path)
        {
            if (root == null || !root.HasChildren) throw new ArgumentException();

            if (string.IsNullOrWhiteSpace(path)) throw new ArgumentException();

            var nodes = path.Split('/');
            if (nodes.Length == 0) throw new ArgumentException();

            foreach (var nodeString in nodes)
                if (root.HasNode(nodeString)) root = root[nodeString];
                else throw new ArgumentException();

            return root;
        }
    }
}
