/*
 * Switches the self-checkout state service into and out of an attended mode whose scope is fixed
 * by configuration: a single customer transaction or a whole cashier shift. The constructor builds
 * one descriptor per scope. The shift descriptor allows cash payment and the transaction
 * descriptor does not. It also subscribes to state changes, so attended mode ends by itself when a
 * transaction closes or when the workstation closes, depending on scope. StartAssistedMode picks
 * the descriptor whose start condition holds, and StopAssistedMode returns to unattended mode.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using Core.Multithreading;
using System.Reactive.Subjects;
using Core.Types;
using SelfCheckout.Engine.Interfaces.AttendantServices;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services.Interfaces;

namespace SelfCheckout.Engine.Services.AttendantServices
{
	internal class AssistedModeService : IAssistedModeService
	{
		public AssistedModeService([NotNull] AssistedModeConfiguration configuration, [NotNull] IScoStateService scoStateService)
		{
			// Each descriptor's Name is its enum member name, e.g. "CashierShift".
			descriptors = new Dictionary<AssistedModeConfiguration.OperatingScopeType, IAttendedModeDescriptor>
			{
				{ 
					AssistedModeConfiguration.OperatingScopeType.CustomerTransaction, new AttendedModeConfiguration
					{
						Name = AssistedModeConfiguration.OperatingScopeType.CustomerTransaction.ToString(),
						IsCashPaymentAllowed = false,
					}
				},
				{
					AssistedModeConfiguration.OperatingScopeType.CashierShift, new AttendedModeConfiguration
					{
						Name = AssistedModeConfiguration.OperatingScopeType.CashierShift.ToString(),
						IsCashPaymentAllowed = true,
					}
				}
			};

			this.configuration = configuration;
			this.scoStateService = scoStateService;

			// Only the configured scope gets a subscription, and any other enum value subscribes
			// to nothing. The subscriptions are not disposed here and stay active as long as the
			// state service's observable does.
			switch (configuration.OperatingScope)
			{
				case AssistedModeConfiguration.OperatingScopeType.CustomerTransaction:
					// Reacts only to the activation of a new state whose trigger closed a
					// transaction.
					scoStateService.AsObservable()
						.Where( sc => sc is ScoStateActivation && sc.TransitionTrigger.IsTransactionClosedTrigger())
						.Subscribe(sc => StopAssistedMode());
					break;
				case AssistedModeConfiguration.OperatingScopeType.CashierShift:
					scoStateService.AsObservable()
						.Where( sc => sc is ScoStateActivation && sc.TransitionTrigger.Type == ScoStateTransitionTriggerType.WorkstationClosed)
						.Subscribe(sc => StopAssistedMode());
					break;
			}
		}

		public void StartAssistedMode()
		{
			// The shift check runs first. Each Can... method also requires its own configured
			// scope, so at most one branch can be true. If neither holds, the call does nothing.
			if (CanStartOnCashierShift())
			{
				scoStateService.MoveToAttendedMode(descriptors[AssistedModeConfiguration.OperatingScopeType.CashierShift]);
			}
			else if (CanStartInCustomerTransaction())
			{
				scoStateService.MoveToAttendedMode(descriptors[AssistedModeConfiguration.OperatingScopeType.CustomerTransaction]);
			}
		}

		public void StopAssistedMode()
		{
			scoStateService.MoveToUnattendedMode();
		}

		/// <summary>
		/// True only with transaction scope, while in a customer transaction and while attended
		/// mode is not already on. The out descriptor is discarded.
		/// </summary>
		public bool CanStartInCustomerTransaction()
		{
			IAttendedModeDescriptor descriptor;
			return configuration.OperatingScope == AssistedModeConfiguration.OperatingScopeType.CustomerTransaction &&
			       scoStateService.CurrentState.IsInCustomerTransaction() &&
			       !scoStateService.IsAttendedModeEnabled(out descriptor);
		}

		/// <summary>
		/// Requires shift scope and a current state of type Closed. Unlike the transaction check,
		/// it does not ask whether attended mode is already enabled.
		/// </summary>
		public bool CanStartOnCashierShift()
		{
			return configuration.OperatingScope == AssistedModeConfiguration.OperatingScopeType.CashierShift &&
			       scoStateService.CurrentState.Type == ScoStateType.Closed;
		}

		private readonly AssistedModeConfiguration configuration;
		private readonly IScoStateService scoStateService;
		private readonly Dictionary<AssistedModeConfiguration.OperatingScopeType, IAttendedModeDescriptor> descriptors;

		private class AttendedModeConfiguration : IAttendedModeDescriptor
		{
			public string Name { get; set; }
			public bool IsCashPaymentAllowed { get; set; }
		}
	}
}
