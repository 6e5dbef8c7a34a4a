/*
 * Definition builder for a child entity nested under a PARENT entity, using the same inherited
 * lists as the top-level registerer. Build does not subscribe the accumulated parent-and-child
 * callback. It returns it with the finished handler, and the parent's builder hooks it to the
 * handler's OnParsed, where the parent entity is at hand. The IEntityHandlerRegisterer and
 * IRootRegisterer members write to the same lists.
 */
using System;

namespace Core.Import {
	internal class NodeHandlerRegisterer<ENTITY, PARENT> : BaseNodeHandlerBuilder<ENTITY>, IEntityHandlerRegisterer<ENTITY, PARENT> where ENTITY : new() {
		/// <summary>
		/// Extended with += on every OnParsed call; it stays null if none was registered.
		/// </summary>
		private Action<PARENT, ENTITY> onParsed;

		IEntityHandlerRegisterer<ENTITY, PARENT> IEntityHandlerRegisterer<ENTITY, PARENT>.SkipProperties( params string[] propertyNames ) {
			skippedProperties.AddRange( propertyNames );
			return this;
		}

		IEntityHandlerRegisterer<ENTITY, PARENT> IEntityHandlerRegisterer<ENTITY, PARENT>.OnParsed( Action<PARENT, ENTITY> del ) {
			onParsed += del;
			return this;
		}

		IEntityHandlerRegisterer<ENTITY, PARENT> IEntityHandlerRegisterer<ENTITY, PARENT>.AddEntityHandler<NEWENTITY>( string name, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) {
			base.AddEntityHandler( name, a );
			return this;
		}

		IEntityHandlerRegisterer<ENTITY, PARENT> IEntityHandlerRegisterer<ENTITY, PARENT>.AddEntityListHandler<NEWENTITY>( string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) {
			base.AddEntityListHandler( name, itemName, a );
			return this;
		}

		IEntityHandlerRegisterer<ENTITY, PARENT> IEntityHandlerRegisterer<ENTITY, PARENT>.AddExternalEntityHandler<NEWENTITY, NEWENTITYHANDLER>( string name, Action<ENTITY, NEWENTITY> onParsedExt ) {
			base.AddExternalEntityHandler( name, new NEWENTITYHANDLER(), onParsedExt );
			return this;
		}

		/// <summary>
		/// Called by the parent builder's Add methods as soon as the child definition delegate
		/// returns.
		/// </summary>
		internal HandlerBuilderResult<ENTITY, PARENT> Build() {
			var result = BuildInternal();
			return new HandlerBuilderResult<ENTITY, PARENT>( result, onParsed );
		}

		IEntityHandlerRegisterer<ENTITY, PARENT> IEntityHandlerRegisterer<ENTITY, PARENT>.AddCustomValueHandler( string nodeName, Action<ENTITY, string> setter ) {
			AddCustomValueHandler( nodeName, setter );
			return this;
		}


		/// <summary>
		/// The external definition sees this object only as IRootRegisterer, so it can add skips
		/// and child handlers but not a parent callback.
		/// </summary>
		public IEntityHandlerRegisterer<ENTITY, PARENT> ApplyExternalDefinition( Action<IRootRegisterer<ENTITY>> registerer ) {
			registerer( this );
			return this;
		}

		IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddEntityHandler<NEWENTITY>( string name, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) {
			base.AddEntityHandler( name, a );
			return this;
		}

		IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddEntityListHandler<NEWENTITY>( string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) {
			base.AddEntityListHandler( name, itemName, a );
			return this;
		}

		IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddExternalEntityHandler<NEWENTITY, NEWENTITYHANDLER>( string name, Action<ENTITY, NEWENTITY> onEntityParsed ) {
			base.AddExternalEntityHandler( name, new NEWENTITYHANDLER(), onEntityParsed );
			return this;
		}

		IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddCustomValueHandler(string nodeName, Action<ENTITY, string> setter) {
			AddCustomValueHandler( nodeName, setter );
			return this;
		}

		/// <summary>
		/// Writes to the same skippedProperties list as the IEntityHandlerRegisterer version, so
		/// names from both views reach the handler constructor.
		/// </summary>
		IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.SkipProperties( params string[] propertyNames ) {
			skippedProperties.AddRange( propertyNames );
			return this;
		}

	}
}
