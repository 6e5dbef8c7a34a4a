/*
 * Fluent definition API for top-level entities. The members marked new redeclare IRootRegisterer
 * methods with an ICommandRegisterer return type. That lets chains keep access to OnParsed and
 * ApplyExternalDefinition.
 */
using System;

namespace Core.Import {
	public interface ICommandRegisterer<ENTITY> : IRootRegisterer<ENTITY> where ENTITY : new() {
		new ICommandRegisterer<ENTITY> SkipProperties( params string[] propertyNames );
		ICommandRegisterer<ENTITY> OnParsed( Action<ENTITY> del );
		ICommandRegisterer<ENTITY> OnParsed( Action<ENTITY, ImportContext> del );
		ICommandRegisterer<ENTITY> ApplyExternalDefinition( Action<IRootRegisterer<ENTITY>> registerer );
		new ICommandRegisterer<ENTITY> AddEntityHandler<NEWENTITY>( string name, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) where NEWENTITY : new();
		new ICommandRegisterer<ENTITY> AddEntityListHandler<NEWENTITY>( string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a ) where NEWENTITY : new();
		/// <summary>
		/// NEWENTITYHANDLER needs a parameterless constructor, because implementations create the
		/// handler themselves with new.
		/// </summary>
		new ICommandRegisterer<ENTITY> AddExternalEntityHandler<NEWENTITY, NEWENTITYHANDLER>( string name, Action<ENTITY, NEWENTITY> onEntityParsed ) where NEWENTITY : new() where NEWENTITYHANDLER : IEntityHandlerResult<NEWENTITY>, new();
		new ICommandRegisterer<ENTITY> AddCustomValueHandler( string nodeName, Action<ENTITY, string> setter );
	}
}
