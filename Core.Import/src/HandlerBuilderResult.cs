/*
 * Pairs a built child handler with the callback, possibly null, that receives the parent and the
 * parsed child.
 */
using System;

namespace Core.Import {
	internal class HandlerBuilderResult<ENTITY,PARENT> where ENTITY : new() {
		public readonly BaseGenericEntityHandler<ENTITY> Handler;
		public readonly Action<PARENT, ENTITY> OnParsed;

		public HandlerBuilderResult(BaseGenericEntityHandler<ENTITY> handler, Action<PARENT, ENTITY> onParsed) {
			Handler = handler;
			OnParsed = onParsed;
		}
	}
}
