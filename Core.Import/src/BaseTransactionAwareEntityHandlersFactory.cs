/*
 * Keeps a registry that maps lower-cased handler names to creators of transaction-aware entity
 * handlers. Every method takes the same lock. GetHandler asks the matching creator for a handler
 * on each call and returns null when the name is unknown.
 */
using System;
using System.Collections.Generic;
using Core.Types;

namespace Core.Import {
	public abstract class BaseTransactionAwareEntityHandlersFactory {
		private readonly object _syncRoot =  new object();

		private Dictionary<string,ITransactionAwareEntityHandlerCreator> _transactionAwareHandlers = new Dictionary<string, ITransactionAwareEntityHandlerCreator>();


		[CanBeNull]
		public ITransactionAwareEntityHandler GetHandler( [NotNull] string name ) {
			lock ( _syncRoot ) {
				ITransactionAwareEntityHandlerCreator commandHandlerCreator;
				// Names are lowered with ToLower both here and on registration, so "Order" and
				// "order" reach the same entry.
				var found = _transactionAwareHandlers.TryGetValue( name.ToLower(), out commandHandlerCreator );
				if ( found ) {
					// Create runs while the lock is held, so lookups and registrations wait until
					// it returns.
					return commandHandlerCreator.Create();
				}
				return null;
			}
		}

		/// <summary>
		/// Registering a name twice, even one that differs only by case, makes Dictionary.Add throw
		/// ArgumentException.
		/// </summary>
		public void RegisterTransactionAwareHandlerCreator( [NotNull] string name, [NotNull] ITransactionAwareEntityHandlerCreator creator ) {
			lock ( _syncRoot ) {
				_transactionAwareHandlers.Add( name.ToLower(), creator );
			}
		}

		public void RegisterTransactionAwareHandler( [NotNull] string name, [NotNull] Func<ITransactionAwareEntityHandler> newHandlerFunctor ) {
			var creator = new FunPerTchreadSafeTransactionAwareEntityHandlerCreator( newHandlerFunctor );
			lock ( _syncRoot ) {
				_transactionAwareHandlers.Add( name.ToLower(), creator );
			}
		}

		public void RegisterTransactionAwareHandler<T>( [NotNull] string name ) where T : ITransactionAwareEntityHandler, new() {
			var creator = new GenericPerThreadSafeTransactionAwareEntityHandlerCreator<T>();
			lock ( _syncRoot ) {
				_transactionAwareHandlers.Add( name.ToLower(), creator );
			}
		} 

	}
}
