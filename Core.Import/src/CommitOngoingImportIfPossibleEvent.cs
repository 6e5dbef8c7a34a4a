/*
 * Event with one shared argument instance; TimeBasedCommitFrequencyController subscribes to it so
 * that it commits at its next step.
 */
using Core.Tools;

namespace Core.Import
{
	public class CommitOngoingImportIfPossibleEvent : SingleArgBaseEvent<CommitOngoingImportIfPossibleEventArgs>
	{}

	public class CommitOngoingImportIfPossibleEventArgs
	{
        public static readonly CommitOngoingImportIfPossibleEventArgs Instance = new CommitOngoingImportIfPossibleEventArgs();
	}
}
