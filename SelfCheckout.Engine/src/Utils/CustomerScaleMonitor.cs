/*
 * Publishes customer scale readings to observers through a subject that starts from a stable
 * zero-gram read. Scales that support continuous reading push into it through their notification
 * stream. Other scales are polled by a background thread, but only while subscribers keep
 * monitoring switched on. Subscribing resumes monitoring, and disposing the last subscription
 * pauses it. Errors and exceptions become timeout, overload or unknown reads instead of being
 * thrown.
 */
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using Autofac;
using Core.Configuration;
using Core.Configuration.SafeAccess;
using Core.Multithreading;
using Core.Types;
using log4net;
using SelfCheckout.CashRegister;
using SelfCheckout.Devices;
using SelfCheckout.Devices.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Services;
using SelfCheckout.Engine.Services.AttendantServices;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels;
using SelfCheckout.Tools;
using WeightRead = SelfCheckout.Devices.Interfaces.Scales.Entities.WeightRead;

namespace SelfCheckout.Engine.Utils
{
	public class CustomerScaleMonitor : ICustomerScaleMonitor
	{
		private readonly int weightScaleMonitoringIntervalInMilliseconds;
		public ThreadSafeValueAccessor<bool> MonitoringInProgress { get; } = new ThreadSafeValueAccessor<bool>(false);

		public IDisposable Subscribe(IObserver<ScaleRead> observer)
		{
			// Each observer gets its own DistinctUntilChanged, so a repeated identical read, as
			// ScaleRead equality judges it, reaches that observer only once.
			IDisposable disposable = weightBroadcaster.DistinctUntilChanged().Subscribe(observer);
			ResumeMonitoring();

			return Disposable.Create(() =>
			{
				disposable.Dispose();
				// Monitoring pauses only when this was the last observer; other subscribers keep
				// polling alive.
				if (!weightBroadcaster.HasObservers)
				{
					PauseMonitoring();
				}
			});
		}

		public bool IsMonitoringEnabled()
		{
			// A zero or missing WeightScaleIntervalMs disables monitoring, so MonitoringInProgress
			// never becomes true and the polling thread stays in its one-second wait.
			return weightScaleMonitoringIntervalInMilliseconds > 0 &&
				   Singleton<ScaleHolder>.Instance.HasScale();
		}

		public bool IsMonitoringAfterReceiptFinalizationEnabled()
		{
			return IsMonitoringEnabled() &&
				Config.Root.GetBoolOrDefault(n => n["CheckScaleAfterReceiptFinalization"], false);
		}

		public bool IsScannerDeactivationOnNonZeroWeightEnabled()
		{
			return IsMonitoringEnabled() &&
				Config.Root.GetBoolOrDefault(n => n["DisableCustomerScaleOnNonZeroWeightDetected"], false);
		}

		private void ResumeMonitoring()
		{
			if (IsMonitoringEnabled())
			{
				MonitoringInProgress.Value = true;
			}
		}

		private void PauseMonitoring()
		{
			MonitoringInProgress.Value = false;
		}

		/// <summary>
		/// As a BehaviorSubject it replays the latest read to each new subscriber, so the zero read
		/// is what an observer sees before any scale data.
		/// </summary>
		private readonly BehaviorSubject<ScaleRead> weightBroadcaster = new BehaviorSubject<ScaleRead>(
			new WeightRead(decimal.Zero, decimal.Zero, WeightRead.WeighingStatus.Stability, WeightRead.UnitOfWeight.Grams));

		public CustomerScaleMonitor()
		{
			weightScaleMonitoringIntervalInMilliseconds = Config.Root.GetIntOrDefault(n => n["WeightScaleIntervalMs"], 0);

			ScaleHolder scaleHolder = Singleton<ScaleHolder>.Instance;
			if(scaleHolder.HasScale())
			{
				if (scaleHolder.IsContinuousScaleReadSupported)
				{
					scaleHolder.Notify.Subscribe(UpdateWeight);
				}
				else
				{
					ThreadManager.Instance.CreateAndStartThread(TrackWeight);
				}
			}
		}

		private void TrackWeight()
		{
			while (ThreadManager.Instance.IsRunning)
			{
				// While monitoring is off the thread wakes once a second to check again; while it
				// is on, it reads once per interval, e.g. every 500 ms for an interval of 500.
				Thread.Sleep(1000);

				if (!ThreadManager.Instance.IsRunning)
					return;

				while (MonitoringInProgress.Value)
				{
					UpdateWeight();
					Thread.Sleep(weightScaleMonitoringIntervalInMilliseconds);
				}
			}
		}

		private void UpdateWeight()
		{
			try
			{
				var scale = Singleton<ScaleHolder>.Instance;
				if (scale.Weight())
				{
					var value = scale.GetWeight();
					// The raw integer from the scale is converted through
					// Decimal3.FromDBStorageType and reported in grams with stable status.
					UpdateWeight(new WeightRead(Decimal3.FromDBStorageType(value), decimal.Zero, WeightRead.WeighingStatus.Stability, WeightRead.UnitOfWeight.Grams));
				}
				else
				{
					switch (Singleton<ScaleHolder>.Instance.GetErrorCode())
					{
						case global::CashRegister.Base.Interfaces.ScaleErrorCode.NotResponding:
							UpdateWeight(new TimeoutRead(int.MaxValue));
							break;
						case global::CashRegister.Base.Interfaces.ScaleErrorCode.Overload:
							UpdateWeight(new WeightOverloadRead(String.Empty));
							break;
						case global::CashRegister.Base.Interfaces.ScaleErrorCode.NoError:
						case global::CashRegister.Base.Interfaces.ScaleErrorCode.Unknown:
							UpdateWeight(new UnknownRead(String.Empty));
							break;
					}
				}
			}
			catch (Exception e)
			{
				UpdateWeight(new UnknownRead(e.Message));
			}
		}

		private void UpdateWeight(ScaleRead scaleRead)
		{
			weightBroadcaster.OnNext(scaleRead);
		}
	}
}
