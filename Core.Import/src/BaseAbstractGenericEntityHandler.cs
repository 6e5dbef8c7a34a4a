using System;
using System.Collections;
using System.Collections.Generic;
using Core.Reflection;

namespace Core.Import
{

	/// <summary>
	/// Base abstract class for easier implementation of 
	/// entity import handlers, which create instances of entities
	/// and let the base class auto-fill these entities from XML.
	/// </summary>
	public abstract class BaseAbstractGenericEntityHandler<T> : BaseNodeHandler
		where T : new()
	{
		#region Fields

		private T _entity;
		private readonly Dictionary<string, IPropertyStringSetter> _setters;
        private readonly IDictionary<string, Action<T, string>> customFieldHandlers = new Dictionary<string, Action<T, string>>(2);
		#endregion

		#region Constructors

		protected BaseAbstractGenericEntityHandler()
		{
			// Setters are keyed by property name; lookups in HasValueSetter and SetValue use the
			// node name as given, so their case must match.
			_setters = PropertyStringSettersGenerator.GetSetters(typeof(T), new string[0]);
		}

		protected BaseAbstractGenericEntityHandler(params string[] propertyNamesToOmit)
		{
			_setters = PropertyStringSettersGenerator.GetSetters(typeof (T), propertyNamesToOmit);
		}

		#endregion

		public void AddCustomValueHandler(string nodeName, Action<T, string> setter)
		{
			// Keys are lower-cased here, so a lookup only matches when the parser passes
			// lower-case node names, as it does by default with IgnoreElementCase.
			customFieldHandlers[nodeName.ToLower()] = setter;
		}
		/// <summary>
		/// It is called after each node of entity is successfully parsed.
		/// </summary>
		public virtual void OnEntityParsed()
		{ }

		#region INodeHandler Members

		public sealed override bool HasValueSetter(string nodeName)
		{
			// A custom handler takes precedence over a generated property setter for the same node
			// name.
			if (customFieldHandlers.Count > 0 && customFieldHandlers.ContainsKey(nodeName))
			{
				return true;
			}
			return _setters.ContainsKey(nodeName);
		}

		public sealed override void SetValue(string nodeName, string value)
		{
			Action<T, string> handler;


			if (customFieldHandlers.Count > 0 && customFieldHandlers.TryGetValue(nodeName, out handler))
			{
				handler(_entity, value);
			}
			else
			{
				// Only called after HasValueSetter returned true, so the key is expected to exist;
				// an unknown name throws KeyNotFoundException.
				_setters[nodeName].Set(_entity, value);
			}

		}

        /// <summary>
        /// Marks the start of the entity node - creates the entity instance.
        /// Overrides inherited members to centralize common code.
        /// </summary>
        /// <param name="attributes"></param>
        public sealed override void OnStartNode(IDictionary attributes)
        {
            // A new entity per start node; values set before this call would have no target.
            _entity = FastActivator.CreateInstance<T>();
            if (_entity == null)
                throw new Exception(
                    string.Format("BaseAbstractGenericEntityHandler::OnStartNode:  Cannot return null! Handler: {0} Type: {1}", this, typeof (T)));
        }

        /// <summary>
        /// Marks the end of entity node - calls OnEntityParsed.
        /// Overrides inherited members to centralize common code.
        /// </summary>
        public sealed override void OnEndNode()
        {
            OnEntityParsed();
            // Cleared after the callback so the finished entity is not reused by the next node.
            _entity = default(T);
        }

		protected internal T Entity
		{
			get
			{
				return _entity;
			}
		}
		#endregion
    }
}
