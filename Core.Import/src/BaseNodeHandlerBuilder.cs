/*
 * Collects the node names to skip and a queue of deferred actions before any handler exists.
 * BuildInternal then creates a BaseGenericEntityHandler from them, runs each action on it and
 * empties both lists. Each Add method builds its child handler at once through a nested
 * NodeHandlerRegisterer. It also queues an action that registers that child under the node name
 * and forwards the child's parse result to the parent, and adds the name to the skipped list.
 * Derived registerers expose these protected methods through their fluent interfaces.
 */
using System;
using System.Collections.Generic;

namespace Core.Import {
	internal class BaseNodeHandlerBuilder<ENTITY> where ENTITY : new() {
		/// <summary>
		/// Names passed to the handler constructor; every node that gets its own handler is added
		/// here as well.
		/// </summary>
		protected readonly List<string> skippedProperties = new List<string>();
		/// <summary>
		/// Wiring steps that need the finished handler instance, so they can only run inside
		/// BuildInternal, in the order they were added.
		/// </summary>
		protected readonly IList<Action<BaseGenericEntityHandler<ENTITY>>> afterBuiltActions = new List<Action<BaseGenericEntityHandler<ENTITY>>>();

		protected BaseGenericEntityHandler<ENTITY> BuildInternal() {
			var result = new BaseGenericEntityHandler<ENTITY>( skippedProperties.ToArray() );


			foreach ( var action in afterBuiltActions ) {
				action( result );
			}

			// Both lists are cleared after use, so a later BuildInternal call starts from empty
			// lists instead of registering the same children again.
			afterBuiltActions.Clear();
			skippedProperties.Clear();


			return result;
		}

		/// <summary>
		/// The child definition in a runs immediately, so the child handler is complete before the
		/// parent handler exists; only its attachment waits for BuildInternal.
		/// </summary>
		protected void AddEntityHandler<NEWENTITY>( string name, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) where NEWENTITY : new() {
			var nhr = new NodeHandlerRegisterer<NEWENTITY, ENTITY>();

			a( nhr );

			var result = nhr.Build();
			var child = new RegisterNodeHanldlerAndOnParseAction<NEWENTITY>( name, result );

			afterBuiltActions.Add( child.Action );
			skippedProperties.Add( name );
		}

		/// <summary>
		/// Works like AddEntityHandler, but the node registered under name is a SimpleItemsHandler
		/// built from itemName and the child handler.
		/// </summary>
		protected void AddEntityListHandler<NEWENTITY>( string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) where NEWENTITY : new() {
			var nhr = new NodeHandlerRegisterer<NEWENTITY, ENTITY>();
			a( nhr );
			var result = nhr.Build();
			var child = new RegisterListHandlerAndOnParseAction<NEWENTITY>( name, itemName, result );

			afterBuiltActions.Add( child.Action );
			skippedProperties.Add( name );
		}

		/// <summary>
		/// Takes a ready handler instance instead of a definition, and that same instance is
		/// registered on the built parent.
		/// </summary>
		protected void AddExternalEntityHandler<NEWENTITY>( string name, IEntityHandlerResult<NEWENTITY> newEntityHandler, Action<ENTITY, NEWENTITY> onParsed ) where NEWENTITY : new() {
			var entityHandler = new RegisterExternalNodeHanldlerAndOnParseAction<NEWENTITY>( name, newEntityHandler, onParsed );
			afterBuiltActions.Add( entityHandler.Action );
			skippedProperties.Add( name );
		}

		private class RegisterNodeHanldlerAndOnParseAction<NEWENTITY> where NEWENTITY : new() {
			private readonly string name;
			private readonly HandlerBuilderResult<NEWENTITY, ENTITY> child;

			public RegisterNodeHanldlerAndOnParseAction( string name, HandlerBuilderResult<NEWENTITY, ENTITY> child ) {
				this.name = name;
				this.child = child;
			}

			/// <summary>
			/// The lambda reads entity.Entity only when the child finishes, so the callback gets
			/// the parent entity current at that moment, not one captured at build time.
			/// </summary>
			public void Action( BaseGenericEntityHandler<ENTITY> entity ) {
				entity.RegisterNodeHandler( name, child.Handler );

				child.Handler.OnParsed += ( e ) => { child.OnParsed( entity.Entity, e ); };
			}
		}

		private class RegisterListHandlerAndOnParseAction<NEWENTITY> where NEWENTITY : new() {
			private readonly string name;
			private readonly string itemName;
			private readonly HandlerBuilderResult<NEWENTITY, ENTITY> child;

			public RegisterListHandlerAndOnParseAction( string name, string itemName, HandlerBuilderResult<NEWENTITY, ENTITY> child ) {
				this.name = name;
				this.itemName = itemName;
				this.child = child;
			}

			public void Action( BaseGenericEntityHandler<ENTITY> entity ) {
				entity.RegisterNodeHandler( name, new SimpleItemsHandler( itemName, child.Handler ) );

				child.Handler.OnParsed += ( e ) => { child.OnParsed( entity.Entity, e ); };
			}
		}

		private class RegisterExternalNodeHanldlerAndOnParseAction<NEWENTITY> where NEWENTITY : new() {
			private readonly string name;
			private Action<ENTITY, NEWENTITY> onParsed;
			private IEntityHandlerResult<NEWENTITY> newEntityHandler;

			public RegisterExternalNodeHanldlerAndOnParseAction( string name, IEntityHandlerResult<NEWENTITY> newEntityHandler, Action<ENTITY, NEWENTITY> onParsed ) {
				this.name = name;
				this.newEntityHandler = newEntityHandler;
				this.onParsed = onParsed;
			}

			public void Action( BaseGenericEntityHandler<ENTITY> entity ) {
				entity.RegisterNodeHandler( name, newEntityHandler );

				newEntityHandler.OnParsed += ( e ) => { onParsed( entity.Entity, e ); };
			}

		}

		/// <summary>
		/// Queues a custom value handler for nodeName; the setter receives the parent entity and a
		/// string value, and nodeName joins the skipped names.
		/// </summary>
		protected void AddCustomValueHandler( string nodeName, Action<ENTITY, string> setter ) {
			var child = new AddCustomValueHandlerAction( nodeName, setter );

			afterBuiltActions.Add( child.Action );
			skippedProperties.Add( nodeName );
		}

		private class AddCustomValueHandlerAction {
			private readonly string nodeName;
			private readonly Action<ENTITY, string> setter;

			public AddCustomValueHandlerAction( string nodeName, Action<ENTITY, string> setter ) {
				this.nodeName = nodeName;
				this.setter = setter;
			}

			/// <summary>
			/// The parameter is the abstract base type, yet the method group still fits the queued
			/// Action&lt;BaseGenericEntityHandler&lt;ENTITY&gt;&gt;, because delegate parameters
			/// may be less derived.
			/// </summary>
			public void Action( BaseAbstractGenericEntityHandler<ENTITY> entity ) {
				entity.AddCustomValueHandler( nodeName, setter );
			}
		}
	}
}
