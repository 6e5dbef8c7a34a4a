/*
 * Base class for the weighing states. Each public check throws
 * WeighingControllerWrongOperationException unless a subclass overrides it, so a state answers
 * only the operations it supports. Activate takes the context's basket and subscribes two streams
 * from its monitor, one of error-free weights and one of error-code changes, to the subclass
 * handlers, then calls OnActivate; Deactivate reverses this and clears the basket.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using CashRegister.Base.Interfaces;
using SelfCheckout.SecurityScale.UniversalController.Contracts;
using SelfCheckout.SecurityScale.Interfaces;
using SelfCheckout.SecurityScale.Interfaces.Controllers;
using SelfCheckout.SecurityScale.UniversalController.Entities;

namespace SelfCheckout.SecurityScale.UniversalController.States
{
	public abstract class WeighingControllerState: IWeighingControllerState
	{
		/// <summary>
		/// Valid only between Activate and Deactivate; subclasses read it in their checks, and it
		/// is null after Deactivate.
		/// </summary>
		protected ISecurityScaleBasket Basket { get; private set; }

		private IDisposable weightChangedObserver;
		private IDisposable scaleErrorObserver;

		protected abstract void OnActivate();
		protected abstract void OnDeactivate();
		
		protected abstract void HandleWeightChange(WeightChangedEventArgs args);
		protected abstract void HandleScaleError(ScaleErrorEventArgs args);

		/// <summary>
		/// The concrete class name, for example IdleState.
		/// </summary>
		public string Name => GetType().Name;

		public virtual GuardBasketWeightResult CheckForUnexpectedWeightChange()
		{
			throw new WeighingControllerWrongOperationException();
		}

		public virtual RestoreBasketWeightResult CheckForUnexpectedWeightChangeCleared()
		{
			throw new WeighingControllerWrongOperationException();
		}

		public virtual ExpectedWeightChangeResult CheckForExpectedWeightChange(ExpectedWeightChangeRequest request)
		{
			throw new WeighingControllerWrongOperationException();
		}

		public virtual ClearScaleResult ClearScale()
		{
			throw new WeighingControllerWrongOperationException();
		}

		public virtual AddBasketWeightResult AddWeight(AddBasketWeightRequest request)
		{
			throw new WeighingControllerWrongOperationException();
		}

		public virtual VoidBasketWeightResult VoidWeight(VoidBasketWeightRequest request)
		{
			throw new WeighingControllerWrongOperationException();
		}

		public virtual void ConfirmScalesWeight()
		{
			throw new WeighingControllerWrongOperationException();
		}

		public virtual bool CanActivate(WeighingContext context)
		{
			return true;
		}

		public void Activate(WeighingContext context)
		{
			Basket = context.Basket;
			// Only events whose Error is NoError reach HandleWeightChange, carrying
			// LastKnownWeight, so readings taken during a fault do not overwrite a state's cached
			// weight.
			weightChangedObserver = context.Monitor.Where(e => e.Error == ScaleErrorCode.NoError).Select(e => new WeightChangedEventArgs(e.LastKnownWeight)).Subscribe(new WeightChangedObserver(HandleWeightChange));
			// DistinctUntilChanged passes the first error code and after that only changes, so
			// HandleScaleError runs once per transition rather than once per event.
			scaleErrorObserver = context.Monitor.Select(e => e.Error).DistinctUntilChanged().Select(e => new ScaleErrorEventArgs(e)).Subscribe(new ScaleErrorObserver(HandleScaleError));
			// Called after the subscriptions and Basket are set, so OnActivate can rely on both.
			OnActivate();
		}

		public virtual bool CanDeactivate(WeighingContext context)
		{
			return true;
		}

		public void Deactivate(WeighingContext context)
		{
			// OnDeactivate runs while Basket and the subscriptions are still live; the
			// null-conditional disposal allows Deactivate without an earlier Activate.
			OnDeactivate();
			scaleErrorObserver?.Dispose();
			weightChangedObserver?.Dispose();
			Basket = null;
		}
	}
}
