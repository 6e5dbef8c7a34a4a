/*
 * Bridges self-checkout state changes to the packing-zone behaviour strategy. The constructor
 * filters one stream of state changes into six subscriptions. Each subscription picks out one
 * combination of change kind (activation or deactivation), trigger and, for article changes, the
 * processing state. It then passes the change's processing registrator and typed trigger to the
 * matching strategy callback. The strategy is the only thing this class calls; it keeps no state
 * of its own beyond that reference.
 */
using System;
using System.Reactive.Linq;
using Core.Types;

using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services
{
    internal class PackingZoneService {
        private readonly IPackingZoneBehaviorStrategy packingZoneBehaviorStrategy;

        public PackingZoneService(
            IPackingZoneBehaviorStrategy packingZoneBehaviorStrategy,
            IObservable<ScoStateChange> scoStateService) {
            this.packingZoneBehaviorStrategy = packingZoneBehaviorStrategy;

            // Workstation opened: an activation whose trigger type is WorkstationOpened. If the
            // trigger is not a GenericScoStateTransitionTrigger, the `as` cast hands the strategy
            // null.
            scoStateService
                .Where((stateChange) => {
                    return stateChange is ScoStateActivation && stateChange.TransitionTrigger.Type == ScoStateTransitionTriggerType.WorkstationOpened;
                })
                .Subscribe(stateChange => {
                    this.NotifyOpenWorkstation(stateChange.StageProcessingRegistrator, stateChange.TransitionTrigger as GenericScoStateTransitionTrigger);
                });

            // Transaction opened is recognised through IsTransactionOpenedTrigger on activation,
            // not by a single trigger type.
            scoStateService
                .Where((stateChange) => {
                    return stateChange is ScoStateActivation && stateChange.TransitionTrigger.IsTransactionOpenedTrigger();
                })
                .Subscribe(stateChange => {
                    this.NotifyOpenTransaction(stateChange.StageProcessingRegistrator, stateChange.TransitionTrigger as GenericScoStateTransitionTrigger);
                });

            // Transaction finished is taken from deactivations whose trigger counts as
            // transaction-closed.
            scoStateService
                .Where((stateChange) => {
                    return stateChange is ScoStateDeactivation && stateChange.TransitionTrigger.IsTransactionClosedTrigger();
                })
                .Subscribe(stateChange => {
                    this.NotifyFinishTransaction(stateChange.StageProcessingRegistrator, stateChange.TransitionTrigger as GenericScoStateTransitionTrigger);
                });

            // Article added: an activation with an article-added trigger while the processing
            // state is ReceiptAddArticle. The type check in the filter means the cast below always
            // succeeds.
            scoStateService
                .Where((stateChange) => {
                    return stateChange is ScoStateActivation && stateChange.TransitionTrigger is TransactionArticleAddedScoStateTransitionTrigger &&
                        stateChange.StageProcessingRegistrator.ProcessingState.Type == ScoStateType.ReceiptAddArticle;
                })
                .Subscribe(stateChange => {
                    this.NotifyAddArticle(stateChange.StageProcessingRegistrator, stateChange.TransitionTrigger as TransactionArticleAddedScoStateTransitionTrigger);
                });


            // An article-removed trigger that deactivates the ReceiptAddArticle state is reported
            // as abandoning the add, not as a removal.
            scoStateService
                .Where((stateChange) => {
                    return stateChange is ScoStateDeactivation && stateChange.TransitionTrigger is TransactionArticleRemovedScoStateTransitionTrigger &&
                        stateChange.StageProcessingRegistrator.ProcessingState.Type == ScoStateType.ReceiptAddArticle;
                })
                .Subscribe(stateChange => {
                    this.NotifyAbandonAddArticle(stateChange.StageProcessingRegistrator, stateChange.TransitionTrigger as TransactionArticleRemovedScoStateTransitionTrigger);
                });

            // A real removal is an activation with an article-removed trigger while the processing
            // state is ReceiptRemoveArticle.
            scoStateService
                .Where((stateChange) => {
                    return stateChange is ScoStateActivation && stateChange.TransitionTrigger is TransactionArticleRemovedScoStateTransitionTrigger &&
                        stateChange.StageProcessingRegistrator.ProcessingState.Type == ScoStateType.ReceiptRemoveArticle;
                })
                .Subscribe(stateChange => {
                    this.NotifyRemoveArticle(stateChange.StageProcessingRegistrator, stateChange.TransitionTrigger as TransactionArticleRemovedScoStateTransitionTrigger);
                });
        }

        /// <summary>
        /// Each Notify method forwards its arguments unchanged to the strategy callback of the same
        /// meaning.
        /// </summary>
        private void NotifyOpenWorkstation(IScoStateProcessingRegistrationGuard stateProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger) {
            this.packingZoneBehaviorStrategy.OnWorkstationOpened(stateProcessingRegistrator, transitionTrigger);
        }

        private void NotifyOpenTransaction(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger) {
            this.packingZoneBehaviorStrategy.OnTransactionOpened(stageProcessingRegistrator, transitionTrigger);
        }

        private void NotifyFinishTransaction(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, GenericScoStateTransitionTrigger transitionTrigger) {
            this.packingZoneBehaviorStrategy.OnTransactionFinished(stageProcessingRegistrator, transitionTrigger);
        }

        private void NotifyAddArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleAddedScoStateTransitionTrigger transitionTrigger) {
            this.packingZoneBehaviorStrategy.OnAddArticle(stageProcessingRegistrator, transitionTrigger);
        }

        private void NotifyAbandonAddArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger) {
            this.packingZoneBehaviorStrategy.OnAbandonAddArticle(stageProcessingRegistrator, transitionTrigger);
        }

        private void NotifyRemoveArticle(IScoStateProcessingRegistrationGuard stageProcessingRegistrator, TransactionArticleRemovedScoStateTransitionTrigger transitionTrigger) {
            this.packingZoneBehaviorStrategy.OnRemoveArticle(stageProcessingRegistrator, transitionTrigger);
        }
    }
}
