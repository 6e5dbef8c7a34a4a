/*
 * Fluent registerer for a top-level entity; it records the definition in the inherited builder
 * lists and turns it into a handler in Build. Each ICommandRegisterer method returns this for
 * chaining. The IRootRegisterer methods do the same work, most by forwarding, so both views fill
 * the same lists. Parse callbacks collected through OnParsed are attached to the handler's events
 * only when Build runs.
 */
using System;

namespace Core.Import {
	class CommandRegisterer<ENTITY> : BaseNodeHandlerBuilder<ENTITY>, ICommandRegisterer<ENTITY> where ENTITY : new() {
		/// <summary>
		/// Multicast delegates that each OnParsed call extends with +=; each stays null until its
		/// first registration.
		/// </summary>
		private Action<ENTITY> onParsed;
		private Action<ENTITY, ImportContext> onParsedWithContext;

		#region INodeHandlerRegisterer implementation

		internal BaseGenericEntityHandler<ENTITY> Build() {
			var result = BuildInternal();

			// Adding a null delegate leaves the event unchanged, so building with no callbacks is
			// allowed. These fields are not reset, so another Build would subscribe the same
			// callbacks again.
			result.OnParsed += onParsed;
			result.OnParsedWithContext += onParsedWithContext;
			return result;

		}

		ICommandRegisterer<ENTITY> ICommandRegisterer<ENTITY>.SkipProperties( params string[] propertyNames ) {
			skippedProperties.AddRange( propertyNames );
			return this;
		}
		IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.SkipProperties( params string[] propertyNames ) {
			return ( this as ICommandRegisterer<ENTITY> ).SkipProperties( propertyNames );
		}

		ICommandRegisterer<ENTITY> ICommandRegisterer<ENTITY>.OnParsed( Action<ENTITY> del ) {
			onParsed += del;
			return this;
		}
		ICommandRegisterer<ENTITY> ICommandRegisterer<ENTITY>.OnParsed( Action<ENTITY, ImportContext> del ) {
			onParsedWithContext += del;
			return this;
		}

		/// <summary>
		/// The external definition sees this object only as IRootRegisterer, so it can add skips
		/// and child handlers but not parse callbacks.
		/// </summary>
		ICommandRegisterer<ENTITY> ICommandRegisterer<ENTITY>.ApplyExternalDefinition( Action<IRootRegisterer<ENTITY>> registerer ) {
			registerer( this );
			return this;
		}

		ICommandRegisterer<ENTITY> ICommandRegisterer<ENTITY>.AddEntityHandler<T2>( string name, Action<IEntityHandlerRegisterer<T2, ENTITY>> a ) {
			base.AddEntityHandler<T2>( name, a );
			return this;
		}

		IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddEntityHandler<NEWENTITY>( string name, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) {
			return ( this as ICommandRegisterer<ENTITY> ).AddEntityHandler<NEWENTITY>( name, a );
		}

		ICommandRegisterer<ENTITY> ICommandRegisterer<ENTITY>.AddEntityListHandler<NEWENTITY>( string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) {
			base.AddEntityListHandler<NEWENTITY>( name, itemName, a );
			return this;
		}

		ICommandRegisterer<ENTITY> ICommandRegisterer<ENTITY>.AddExternalEntityHandler<NEWENTITY, NEWENTITYHANDLER>( string name, Action<ENTITY, NEWENTITY> onEntityParsed ) {
			// A new NEWENTITYHANDLER is created on each call, so every registration gets its own
			// handler instance.
			base.AddExternalEntityHandler( name, new NEWENTITYHANDLER(), onEntityParsed );
			return this;
		}

		IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddExternalEntityHandler<NEWENTITY, NEWENTITYHANDLER>( string name, Action<ENTITY, NEWENTITY> onEntityParsed ) {
			base.AddExternalEntityHandler( name, new NEWENTITYHANDLER(), onEntityParsed );
			return this;
		}

		IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddEntityListHandler<NEWENTITY>( string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) {
			return ( this as ICommandRegisterer<ENTITY> ).AddEntityListHandler<NEWENTITY>( name, itemName, a );
		}

		ICommandRegisterer<ENTITY> ICommandRegisterer<ENTITY>.AddCustomValueHandler(string nodeName, Action<ENTITY, string> setter) {
			AddCustomValueHandler( nodeName, setter );
			return this;
		}

		IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddCustomValueHandler( string nodeName, Action<ENTITY, string> setter ) {
			return ( this as ICommandRegisterer<ENTITY> ).AddCustomValueHandler( nodeName, setter );
		}

		#endregion


	}
}
