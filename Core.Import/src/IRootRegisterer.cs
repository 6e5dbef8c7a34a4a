/*
 * Fluent interfaces that configure the import's entity handlers. Every method returns a
 * registerer, so calls chain, and each nested Action configures a child entity through an
 * IEntityHandlerRegisterer whose parent is the current entity. The derived interfaces redeclare
 * the shared methods with new to return their own type, so OnParsed, OnSave, OnSkip or
 * ApplyExternalDefinition stay reachable later in a chain. Every entity type must have a
 * parameterless constructor.
 */
using System;

namespace Core.Import {
	/// <summary>
	/// Fluent registerer of an entity's child handlers, value handlers and skipped properties.
	/// </summary>
	public interface IRootRegisterer<ENTITY> where ENTITY : new() {
		IRootRegisterer<ENTITY> SkipProperties( params string[] propertyNames );
		IRootRegisterer<ENTITY> AddEntityHandler<NEWENTITY>( string name, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) where NEWENTITY : new();
		/// <summary>
		/// Unlike AddEntityHandler it takes a second element name, itemName, beside name; the
		/// action gets a registerer for NEWENTITY with ENTITY as its parent.
		/// </summary>
		IRootRegisterer<ENTITY> AddEntityListHandler<NEWENTITY>( string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) where NEWENTITY : new();
		/// <summary>
		/// No configuring action is taken here: NEWENTITYHANDLER must be an
		/// IEntityHandlerResult&lt;NEWENTITY&gt; with a parameterless constructor. The callback
		/// receives the current entity and the parsed NEWENTITY, matching that handler's
		/// Action&lt;T&gt; OnParsed event.
		/// </summary>
		IRootRegisterer<ENTITY> AddExternalEntityHandler<NEWENTITY, NEWENTITYHANDLER>( string name, Action<ENTITY, NEWENTITY> onEntityParsed ) where NEWENTITY : new() where NEWENTITYHANDLER : IEntityHandlerResult<NEWENTITY>, new();
		/// <summary>
		/// The setter receives the current entity and the element's value as a string, so any
		/// conversion is up to the setter.
		/// </summary>
		IRootRegisterer<ENTITY> AddCustomValueHandler( string nodeName, Action<ENTITY, string> setter );
	}

	/// <summary>
	/// Registerer of a child entity, which is handed to its parent when parsed.
	/// </summary>
	public interface IEntityHandlerRegisterer<ENTITY, PARENT> : IRootRegisterer<ENTITY> where ENTITY : new() {
		new IEntityHandlerRegisterer<ENTITY, PARENT> SkipProperties( params string[] propertyNames );
		/// <summary>
		/// The callback receives the parent first and then the parsed child, in the order of the
		/// PARENT and ENTITY type arguments.
		/// </summary>
		IEntityHandlerRegisterer<ENTITY, PARENT> OnParsed( Action<PARENT, ENTITY> del );
		/// <summary>
		/// Takes a definition written against IRootRegisterer&lt;ENTITY&gt;, so the same definition
		/// can be applied to a child registerer and to a transaction-aware one, since both offer
		/// this method.
		/// </summary>
		IEntityHandlerRegisterer<ENTITY, PARENT> ApplyExternalDefinition( Action<IRootRegisterer<ENTITY>> registerer );
		new IEntityHandlerRegisterer<ENTITY, PARENT> AddEntityHandler<NEWENTITY>( string name, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) where NEWENTITY : new();
		new IEntityHandlerRegisterer<ENTITY, PARENT> AddEntityListHandler<NEWENTITY>( string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) where NEWENTITY : new();
		new IEntityHandlerRegisterer<ENTITY, PARENT> AddExternalEntityHandler<NEWENTITY, NEWENTITYHANDLER>( string name, Action<ENTITY, NEWENTITY> onEntityParsed ) where NEWENTITY : new() where NEWENTITYHANDLER : IEntityHandlerResult<NEWENTITY>, new();
		new IEntityHandlerRegisterer<ENTITY, PARENT> AddCustomValueHandler( string nodeName, Action<ENTITY, string> setter );
	}

	/// <summary>
	/// Registerer of a data entity that is saved or skipped as the import transaction decides.
	/// </summary>
	public interface ITransactionAwareRegisterer<ENTITY> : IRootRegisterer<ENTITY> where ENTITY : new() {
		new ITransactionAwareRegisterer<ENTITY> SkipProperties( params string[] propertyNames );
		/// <summary>
		/// OnSave and OnSkip each take a callback with only the entity, one for each of the two
		/// EntitySaveStatus values.
		/// </summary>
		ITransactionAwareRegisterer<ENTITY> OnSave( Action<ENTITY> del );
		ITransactionAwareRegisterer<ENTITY> OnSkip( Action<ENTITY> del );
		ITransactionAwareRegisterer<ENTITY> ApplyExternalDefinition( Action<IRootRegisterer<ENTITY>> registerer );
		new ITransactionAwareRegisterer<ENTITY> AddEntityHandler<NEWENTITY>( string name, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) where NEWENTITY : new();
		new ITransactionAwareRegisterer<ENTITY> AddEntityListHandler<NEWENTITY>( string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) where NEWENTITY : new();
		new ITransactionAwareRegisterer<ENTITY> AddExternalEntityHandler<NEWENTITY, NEWENTITYHANDLER>( string name, Action<ENTITY, NEWENTITY> onEntityParsed ) where NEWENTITY : new() where NEWENTITYHANDLER : IEntityHandlerResult<NEWENTITY>, new();
		new ITransactionAwareRegisterer<ENTITY> AddCustomValueHandler( string nodeName, Action<ENTITY, string> setter );
	}
}
