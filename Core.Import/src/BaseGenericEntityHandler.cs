/*
 * Hands each parsed entity to subscribers. Plain OnParsed listeners run first, then the listeners
 * that also take the current ImportContext.
 */
using System;

namespace Core.Import
{
    public class BaseGenericEntityHandler<T> : BaseAbstractGenericEntityHandler<T>, IEntityHandlerResult<T> where T : new() {

        public event Action<T> OnParsed;
        public event Action<T, ImportContext> OnParsedWithContext;

        public BaseGenericEntityHandler(params string[] propertyNamesToOmit) : base(propertyNamesToOmit) { }

        #region overrides
        /// <summary>
        /// Each event is checked for null first, because raising an event with no subscribers would
        /// throw.
        /// </summary>
        public sealed override void OnEntityParsed() {
            if (OnParsed != null) {
                OnParsed(Entity);
            }
            if ( OnParsedWithContext != null ) {
                OnParsedWithContext(Entity, Context);
            }
        }
        #endregion

    }
}
