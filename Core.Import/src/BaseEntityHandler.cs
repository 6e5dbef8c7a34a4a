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
	public abstract class BaseEntityHandler : BaseNodeHandler
	{
		#region Fields

		private object _entity;
		private readonly Dictionary<string, IPropertyStringSetter> _setters;

		#endregion

		#region Constructors

		protected BaseEntityHandler(System.Type entityType)
		{
			// The setter map decides which child elements are treated as entity values rather than
			// nested nodes.
			_setters = PropertyStringSettersGenerator.GetSetters(entityType, new string[0]);
		}

        protected BaseEntityHandler(System.Type entityType, params string[] propertyNamesToOmit)
		{
			_setters = PropertyStringSettersGenerator.GetSetters(entityType, propertyNamesToOmit);
		}

		#endregion

		/// <summary>
		/// The method is abstract so that the clients can choose the form of 
		/// creating the entity object - by triggering anything
		/// else than simple and parameterless constructor.
		/// </summary>
		/// <returns></returns>
		protected abstract object GetEntity();


		/// <summary>
		/// It is called after each node of entity is successfully parsed.
		/// </summary>
		public virtual void OnEntityParsed()
		{ }

		#region INodeHandler Members

		public override bool HasValueSetter(string nodeName)
		{
			return _setters.ContainsKey(nodeName);
		}

		public override void SetValue(string nodeName, string value)
		{
			// Valid only between OnStartNode and OnEndNode, while _entity is set.
			_setters[nodeName].Set(_entity, value);
		}

        /// <summary>
        /// Marks the start of entity node - calls GetEntity.
        /// Overrides inherited members to centralize common code.
        /// </summary>
        /// <param name="attributes"></param>
        public sealed override void OnStartNode(IDictionary attributes)
        {
            // Subclasses may return an existing object, as HeaderHandler does with the context
            // header, instead of a new one.
            _entity = GetEntity();
            if (_entity == null)
                throw new Exception("BaseEntityHandler::onStartNode: Abstract method getEntity cannot return null! Class: " + this);
        }

        /// <summary>
        /// Marks the end of entity node - calls OnEntityParsed.
        /// Overrides inherited members to centralize common code.
        /// </summary>
        public sealed override void OnEndNode()
        {
            OnEntityParsed();
            // Cleared so no value can be set on the finished entity after its end node.
            _entity = null;
        }

		#endregion
	}
}
