/*
 * Keeps a case-insensitive registry that maps a lowercased command name to a creator, and asks
 * that creator for a handler on each lookup. Registration takes a ready creator, a delegate or a
 * type with a parameterless constructor, and every read and write shares one lock.
 */
using System;
using System.Collections.Generic;
using Core.Types;

namespace Core.Import {
	public abstract class BaseNodeHandlerFactory {
		private readonly object _syncRoot =  new object();

		private Dictionary<string,INodeHandlerCreator> _commandHandlers = new Dictionary<string, INodeHandlerCreator>();


		[CanBeNull]
		public INodeHandler GetCommandHandler( [NotNull] string commandName ) {
			lock ( _syncRoot ) {
				INodeHandlerCreator commandHandlerCreator;
				// Lowercasing the key makes "Import" and "import" find the same creator, and an
				// unregistered name returns null instead of throwing.
				var found = _commandHandlers.TryGetValue( commandName.ToLower(), out commandHandlerCreator );
				if ( found ) {
					// Create runs inside the lock, so concurrent lookups wait on each other's
					// handler construction.
					return commandHandlerCreator.Create();
				}
				return null;
			}
		}

		public void RegisterCommandHandlerCreator( [NotNull] string commandName, [NotNull] INodeHandlerCreator creator ) {
			lock ( _syncRoot ) {
				// Dictionary.Add throws ArgumentException on a duplicate name, and because of
				// lowercasing "Foo" and "foo" count as duplicates.
				_commandHandlers.Add( commandName.ToLower(), creator );
			}
		}

		public void RegisterCommandHandler( [NotNull] string commandName, [NotNull] Func<INodeHandler> newHandlerFunctor ) {
			lock ( _syncRoot ) {
				var creator = new FuncPerThreadSafeNodeHandlerCreator( newHandlerFunctor );
				_commandHandlers.Add( commandName.ToLower(), creator );
			}
		}

		public void RegisterCommandHandler<T>( [NotNull] string commandName ) where T : INodeHandler, new() {
			lock ( _syncRoot ) {
				var creator = new GenericPerThreadSafeNodeHandlerCreator<T>();
				_commandHandlers.Add( commandName.ToLower(), creator );
			}
		} 

	}
}
