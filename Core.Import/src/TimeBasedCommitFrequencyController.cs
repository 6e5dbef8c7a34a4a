/*
 * Decides when an import commits by elapsed time. It reads the clock only every N steps and now
 * and then retunes N from the measured time per step. A commit can also be requested from another
 * thread through CommitOngoingImportIfPossibleEvent.
 */
using System.Diagnostics;
using System.Threading;
using Core.Tools;
using Core.Types;

namespace Core.Import
{
	public class TimeBasedCommitFrequencyController : ICommitFrequencyController
	{
		#region Fields

		private int _stepsFromLastTimeCheck;
		private int _stepsFromLastCommit;
		private int _timeAfterNumberOfSteps;
		private int _timeCheckingCounter;

		/// <summary>
		/// Set to 1 by the event handler and swapped back to 0 by CommitNeeded; it is an int so
		/// that Interlocked can change it.
		/// </summary>
		private int _commitExternallyRequested;

		private readonly Stopwatch _lastCommitTime;
		private readonly int _adjustTimeCheckingStepNumberAfterNumberOfSteps;
		private readonly int _commitAfterMs;

		#endregion

		#region c-tor

		/// <param name="commitAfterMs">
		/// Time to pass after basic steps for import.  
		/// Every steps are normalized by dividing this number 
		/// by total number os steps and taken into account 
		/// on new functionality of calculating when 
		/// to check the time into account.
		/// </param>
		public TimeBasedCommitFrequencyController(int commitAfterMs, int initialCheckTimeAfterNumberOfSteps, int adjustTimeCheckingStepNumberAfterNumberOfSteps)
		{
			EventAggregator aggregator;
			// If no EventAggregator can be resolved, no subscription is made and external commit
			// requests never arrive.
			if (RootContainer.TryResolve(out aggregator))
			{
				aggregator.GetEvent<CommitOngoingImportIfPossibleEvent>().SubscribeAsWeakReference(
					CommitRequestedFromOtherThread);
			}

			_commitAfterMs = commitAfterMs;
            _timeAfterNumberOfSteps = initialCheckTimeAfterNumberOfSteps;
			_adjustTimeCheckingStepNumberAfterNumberOfSteps = adjustTimeCheckingStepNumberAfterNumberOfSteps;
			_lastCommitTime = Stopwatch.StartNew();
		}
		#endregion

		#region ICommitFrequencyController Members

		public bool CommitNeeded()
		{
			_stepsFromLastTimeCheck++;

			// Takes a pending external request in one atomic step. If one was pending, the time
			// logic is skipped and a commit is reported.
			if (Interlocked.CompareExchange(ref _commitExternallyRequested, 0 , 1) != 1)
			{
				// A check interval of zero or less makes every call read the clock.
				if (_timeAfterNumberOfSteps > 0 && _stepsFromLastTimeCheck < _timeAfterNumberOfSteps)
					return false;

				_timeCheckingCounter++;

				_stepsFromLastCommit += _stepsFromLastTimeCheck;
				_stepsFromLastTimeCheck = 0;

				double elapsedMilliseconds = _lastCommitTime.ElapsedMilliseconds;
				if (elapsedMilliseconds < 1.0) // Avoids division by zero
					elapsedMilliseconds = 1.0;

				// After every adjust-count of time checks, the interval is recomputed from the
				// steps and time since the last commit.
				if (_timeCheckingCounter >= _adjustTimeCheckingStepNumberAfterNumberOfSteps)
				{
					_timeCheckingCounter = 0;
					_timeAfterNumberOfSteps = ComputeNewCheckingFrequency(
						_commitAfterMs, elapsedMilliseconds, _stepsFromLastCommit);
				}

				if (elapsedMilliseconds < _commitAfterMs)
					return false;
			}

			_lastCommitTime.Reset();
			_lastCommitTime.Start();
			_stepsFromLastCommit = 0;

			return true;
		}
		#endregion


        internal static int ComputeNewCheckingFrequency(int commitAfterMs, double elapsedMilliseconds, int stepsFromLastCommit)
		{
			double avgStepTimeMs = elapsedMilliseconds / stepsFromLastCommit;
            // Aims for about two time checks per commit period. Example: a 1000 ms target with 400
            // ms over 200 steps gives 2 ms per step, so 1000 / 2 / 2 = 250 steps. Very slow steps
            // can round the result to 0, which makes every call check the clock.
            return (int)(commitAfterMs / avgStepTimeMs / 2);
		}

		internal void CommitRequestedFromOtherThread(CommitOngoingImportIfPossibleEventArgs args)
		{
			Interlocked.Exchange(ref _commitExternallyRequested, 1);
		}
	}
}
