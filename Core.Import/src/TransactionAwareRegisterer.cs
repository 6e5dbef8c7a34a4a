/*
 * Fluent registerer that builds a BaseTransactionAwareGenericEntityHandler. Its queued actions
 * take that handler type, so it keeps its own skipped-name list, deferred action queue and nested
 * wiring classes instead of using BaseNodeHandlerBuilder. Child entities are still defined through
 * NodeHandlerRegisterer and built eagerly, and each add queues an action for Build and adds the
 * node name to the skipped list. Build creates the handler, runs the queued actions, clears both
 * lists and subscribes the OnSave and OnSkip callbacks. Every IRootRegisterer member does the same
 * work as its ITransactionAwareRegisterer counterpart and returns this.
 */
using System;
using System.Collections.Generic;

namespace Core.Import {
    internal class TransactionAwareRegisterer<ENTITY> : ITransactionAwareRegisterer<ENTITY> where ENTITY : new() {
        /// <summary>
        /// Node names passed to the handler constructor, including every node that is given its own
        /// handler.
        /// </summary>
        protected readonly List<string> skippedProperties = new List<string>();
        /// <summary>
        /// Wiring steps that need the finished handler; Build runs them in insertion order.
        /// </summary>
        protected readonly IList<Action<BaseTransactionAwareGenericEntityHandler<ENTITY>>> afterBuiltActions = new List<Action<BaseTransactionAwareGenericEntityHandler<ENTITY>>>();
        /// <summary>
        /// Multicast callbacks collected by OnSave and OnSkip; each is null until its first
        /// registration, which the += in Build tolerates.
        /// </summary>
        private Action<ENTITY> onSave;
        private Action<ENTITY> onSkip;

        public BaseTransactionAwareGenericEntityHandler<ENTITY> Build()
        {
            var result = new BaseTransactionAwareGenericEntityHandler<ENTITY>(skippedProperties.ToArray());


            foreach (var action in afterBuiltActions)
            {
                action(result);
            }

            // Clearing makes a later Build start with no skipped names or child registrations.
            // onSave and onSkip are kept, so they would be subscribed again.
            afterBuiltActions.Clear();
            skippedProperties.Clear();

            result.OnSaveEntity += onSave;
            result.OnSkipEntity += onSkip;
			return result;
        }

        ITransactionAwareRegisterer<ENTITY> ITransactionAwareRegisterer<ENTITY>.SkipProperties(params string[] propertyNames) {
            skippedProperties.AddRange(propertyNames);
            return this;
        }

        IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.SkipProperties(params string[] propertyNames) {
            return (this as ITransactionAwareRegisterer<ENTITY>).SkipProperties(propertyNames);
        }

        /// <summary>
        /// The child definition runs and is built here, before this registerer's handler exists;
        /// only attaching it waits for Build.
        /// </summary>
        ITransactionAwareRegisterer<ENTITY> ITransactionAwareRegisterer<ENTITY>.AddEntityHandler<NEWENTITY>(string name, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a) {
            var nhr = new NodeHandlerRegisterer<NEWENTITY, ENTITY>();

            a(nhr);

            var result = nhr.Build();
            var child = new RegisterNodeHanldlerAndOnParseAction<NEWENTITY>(name, result);

            afterBuiltActions.Add(child.Action);
            skippedProperties.Add(name);


            return this;
        }

        IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddEntityHandler<NEWENTITY>(string name, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a) {
            return (this as ITransactionAwareRegisterer<ENTITY>).AddEntityHandler<NEWENTITY>(name, a);
        }

        /// <summary>
        /// The node is registered under name as a SimpleItemsHandler, which gets itemName and the
        /// child handler built here.
        /// </summary>
        ITransactionAwareRegisterer<ENTITY> ITransactionAwareRegisterer<ENTITY>.AddEntityListHandler<NEWENTITY>(string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a) {
            var nhr = new NodeHandlerRegisterer<NEWENTITY, ENTITY>();
            a(nhr);
            var result = nhr.Build();
            var child = new RegisterListHandlerAndOnParseAction<NEWENTITY>(name, itemName, result);

            afterBuiltActions.Add(child.Action);
            skippedProperties.Add(name);


            return this;
        }

        IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddEntityListHandler<NEWENTITY>(string name, string itemName, Action<IEntityHandlerRegisterer<NEWENTITY, ENTITY>> a) {
            return (this as ITransactionAwareRegisterer<ENTITY>).AddEntityListHandler<NEWENTITY>(name, itemName, a);
        }

        /// <summary>
        /// Creates a fresh NEWENTITYHANDLER per registration; the IRootRegisterer version repeats
        /// this work instead of forwarding.
        /// </summary>
        ITransactionAwareRegisterer<ENTITY> ITransactionAwareRegisterer<ENTITY>.AddExternalEntityHandler<NEWENTITY, NEWENTITYHANDLER>(string name, Action<ENTITY,NEWENTITY> onParsed) {
            var handler = new RegisterExternalNodeHanldlerAndOnParseAction<NEWENTITY>(name, new NEWENTITYHANDLER(), onParsed);
            
            afterBuiltActions.Add(handler.Action);
            skippedProperties.Add(name);

            return this;
        }

        IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddExternalEntityHandler<NEWENTITY, NEWENTITYHANDLER>( string name, Action<ENTITY,NEWENTITY> onParsed ) {
            var handler = new RegisterExternalNodeHanldlerAndOnParseAction<NEWENTITY>( name, new NEWENTITYHANDLER(), onParsed );

            afterBuiltActions.Add( handler.Action );
            skippedProperties.Add( name );

            return this;
        }

        ITransactionAwareRegisterer<ENTITY> ITransactionAwareRegisterer<ENTITY>.AddCustomValueHandler( string nodeName, Action<ENTITY, string> setter ) {
			var child = new AddCustomValueHandlerAction( nodeName, setter );

			afterBuiltActions.Add( child.Action );
			skippedProperties.Add( nodeName );

			return this;
		}

        IRootRegisterer<ENTITY> IRootRegisterer<ENTITY>.AddCustomValueHandler( string nodeName, Action<ENTITY, string> setter ) {
            return (this as ITransactionAwareRegisterer<ENTITY>).AddCustomValueHandler( nodeName, setter );
		}

        ITransactionAwareRegisterer<ENTITY> ITransactionAwareRegisterer<ENTITY>.OnSave(Action<ENTITY> del) {
            onSave += del;
            return this;
        }

        ITransactionAwareRegisterer<ENTITY> ITransactionAwareRegisterer<ENTITY>.OnSkip(Action<ENTITY> del) {
            onSkip += del;
            return this;
        }

        /// <summary>
        /// Passes itself as IRootRegisterer, so the external definition fills the same lists but
        /// cannot add OnSave or OnSkip callbacks.
        /// </summary>
        ITransactionAwareRegisterer<ENTITY> ITransactionAwareRegisterer<ENTITY>.ApplyExternalDefinition(Action<IRootRegisterer<ENTITY>> registerer) {
            registerer(this);
            return this;
        }

        private class RegisterNodeHanldlerAndOnParseAction<NEWENTITY> where NEWENTITY : new() {
            private readonly string name;
            private readonly HandlerBuilderResult<NEWENTITY, ENTITY> child;

            public RegisterNodeHanldlerAndOnParseAction(string name, HandlerBuilderResult<NEWENTITY, ENTITY> child) {
                this.name = name;
                this.child = child;
            }

            /// <summary>
            /// Registers the child under its node name. The lambda reads entity.Entity when the
            /// child finishes, pairing the child with the parent entity current at that time.
            /// </summary>
            public void Action(BaseTransactionAwareGenericEntityHandler<ENTITY> entity) {
                entity.RegisterNodeHandler(name, child.Handler);

                child.Handler.OnParsed += (e) => { child.OnParsed(entity.Entity, e);};
			}
        }

        private class RegisterListHandlerAndOnParseAction<NEWENTITY> where NEWENTITY : new() {
            private readonly string name;
            private readonly string itemName;
            private readonly HandlerBuilderResult<NEWENTITY, ENTITY> child;

            public RegisterListHandlerAndOnParseAction( string name, string itemName, HandlerBuilderResult<NEWENTITY, ENTITY> child )
            {
                this.name = name;
                this.itemName = itemName;
                this.child = child;
            }

            /// <summary>
            /// Same wiring as above, except the registered node handler is a SimpleItemsHandler
            /// wrapping the child handler.
            /// </summary>
            public void Action( BaseTransactionAwareGenericEntityHandler<ENTITY> entity ) {
                entity.RegisterNodeHandler( name, new SimpleItemsHandler(itemName,child.Handler) );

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

		    /// <summary>
		    /// The external handler instance becomes a child node of this handler; onParsed
		    /// receives the parent entity and the parsed child.
		    /// </summary>
		    public void Action( BaseTransactionAwareGenericEntityHandler<ENTITY> entity ) {
		        entity.RegisterNodeHandler( name, newEntityHandler );

		        newEntityHandler.OnParsed += ( e ) => { onParsed(entity.Entity, e); };
		    }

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
			/// Action&lt;BaseTransactionAwareGenericEntityHandler&lt;ENTITY&gt;&gt;, because
			/// delegate parameters may be less derived.
			/// </summary>
			public void Action( BaseAbstractGenericEntityHandler<ENTITY> entity ) {
				entity.AddCustomValueHandler( nodeName, setter );
			}
		}


	}
}
