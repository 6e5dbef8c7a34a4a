/*
 * SignalRequest and the worker loop meet through a blocking queue. Each item the loop takes lets
 * it run one processing pass, and processors registered at any time join the group it passes in.
 * The thread manager's shutdown event abandons the queue. An AbandonedBlockingQueueException,
 * thread abort or interrupt then ends the worker without logging, and any other escaping error is
 * logged once before the thread exits.
 */
using System;
using System.Threading;
using Core.Multithreading;
using Core.Ixbetor.Contract;
using Core.Tools;

namespace Core.Ixbetor
{
	/// <summary>
	/// Runs one background thread that waits for signals and then calls ProcessIxbetorManifests
	/// with the shared composite processor.
	/// </summary>
	public abstract class IxbetorListener
	{
		private readonly IIxbetorIntegrationService _ixbetorIntegrationService;
		private readonly CompositeIxbetorManifestProcessor _ixbetorManifestProcessor;
		private readonly BlockingQueue<int> _blockingQueue = new BlockingQueue<int>();

		protected abstract void ProcessIxbetorManifests(IIxbetorIntegrationService ixbetorIntegrationService, IIxbetorManifestProcessor ixbetorManifestProcessor);

		protected IxbetorListener(IIxbetorIntegrationService ixbetorIntegrationService)
		{
			_ixbetorIntegrationService = ixbetorIntegrationService;
			_ixbetorManifestProcessor = new CompositeIxbetorManifestProcessor();

			// This is subscribed before the thread starts, so shutdown can release a worker
			// waiting in Get.
			ThreadManager.Instance.ShutdownEvent += _blockingQueue.Abandon;
			ThreadManager.Instance.CreateAndStartThread(Execute);
		}

		public void RegisterManifestProcessor(IIxbetorManifestProcessor manifestProcessor)
		{
			_ixbetorManifestProcessor.AddManifestProcessor(manifestProcessor);
		}

		public void SignalRequest()
		{
			// The value put is ignored, because Execute discards what Get returns and uses only
			// the wake-up.
			_blockingQueue.Put(10);
		}

		private void Execute()
		{
			try
			{
				while (ThreadManager.Instance.IsRunning)
				{
					_blockingQueue.Get();

					try
					{
						// A failed pass is logged by message only, and the loop goes back to
						// waiting for the next signal.
						ProcessIxbetorManifests(_ixbetorIntegrationService, _ixbetorManifestProcessor);
					}
					catch (Exception ex)
					{
						Log.Instance.LogDebug("Error processing IXBETOR manifests: reason - {0}", ex.Message);
					}
				}
			}
			catch (AbandonedBlockingQueueException)
			{
			}
			catch (ThreadAbortException)
			{
			}
			catch (ThreadInterruptedException)
			{
			}
			catch (Exception ex)
			{
#pragma warning disable 618,612
				Log.Instance.LogDebug("IxbetorListener: unexpected error - reason: {0}", ex);
#pragma warning restore 618,612
			}
		}
	}
}
