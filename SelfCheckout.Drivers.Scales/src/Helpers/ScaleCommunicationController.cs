using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using CashRegister.Base.Interfaces;
using Core.Types;
using SelfCheckout.Base.Interfaces;
using SelfCheckout.Devices.Interfaces.Scales;
using SelfCheckout.Devices.Interfaces.Scales.Entities;
using SelfCheckout.Drivers.Scales.Entities;

namespace SelfCheckout.Drivers.Scales.Helpers
{
	/// <summary>
	/// Broadcasts the reads a driver's thread gets from its scale and turns them into a weight: GetWeight waits
	/// for the first stable read within WeighingTimeout and gives its net weight in grams; otherwise it throws a
	/// ScaleException for the last read that came (overload, malfunction, no answer or unstable weight).
	/// </summary>
	internal class ScaleCommunicationController : IObservable<ScaleRead>, IDisposable
	{
		private readonly Subject<ScaleRead> broadcaster = new Subject<ScaleRead>();
		private readonly IConcurrencyProvider concurrencyProvider;
		private readonly ScaleSettings settings;
		private readonly LoggingHelper loggingHelper;
		private ScaleRead lastRead;

		public ScaleCommunicationController([NotNull] IConcurrencyProvider concurrencyProvider, [NotNull] ScaleSettings settings, [NotNull] LoggingHelper loggingHelper)
		{
			this.concurrencyProvider = concurrencyProvider;
			this.settings = settings;
			this.loggingHelper = loggingHelper;
		}

		public void SignalScaleResponsePacket([NotNull] ScaleRead scaleRead)
		{
			if (lastRead?.ToString() != scaleRead.ToString())
			{
				loggingHelper.GetLogger().Info($"Scale read: {scaleRead}");
			}
			lastRead = scaleRead;
			broadcaster.OnNext(scaleRead);
		}

		public IDisposable Subscribe(IObserver<ScaleRead> observer)
		{
			return broadcaster.Subscribe(observer);
		}

		public int GetWeight()
		{
			WeightRead stableRead = broadcaster
				.OfType<WeightRead>()
				.Where(wr => wr.Status == WeightRead.WeighingStatus.Stable)
				.Timeout(TimeSpan.FromMilliseconds(settings.WeighingTimeout), Observable.Return<WeightRead>(null), concurrencyProvider.ShortPeriodOperationsScheduler)
				.FirstAsync()
				.Wait();

			if (stableRead == null)
			{
				throw new ScaleException(GetErrorCode(lastRead));
			}

			return (int)Decimal3.ConvertWithRoundingDown(stableRead.NetWeight).ToDBStorageType();
		}

		public void Dispose()
		{
			broadcaster.Dispose();
		}

		private static ScaleErrorCode GetErrorCode(ScaleRead scaleRead)
		{
			if (scaleRead is WeightOverloadRead)
			{
				return ScaleErrorCode.Overload;
			}

			if (scaleRead is UnknownRead)
			{
				return ScaleErrorCode.ScaleMalfunction;
			}

			if (scaleRead is TimeoutRead)
			{
				return ScaleErrorCode.DeviceCommunicationFailure;
			}

			return ScaleErrorCode.TimeoutStableRead;
		}
	}
}
