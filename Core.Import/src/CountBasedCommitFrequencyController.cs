/*
 * Answers true on every countInterval-th call and false otherwise. With interval 3, calls 1 and 2
 * return false, and call 3 returns true and restarts the count.
 */
namespace Core.Import
{
    public class CountBasedCommitFrequencyController : ICommitFrequencyController
    {
        private readonly int _countInterval;
        private int _stepCounter;

        public CountBasedCommitFrequencyController(int countInterval)
        {
            _countInterval = countInterval;
        }

        public bool CommitNeeded()
        {
            _stepCounter++;

            if (_stepCounter < _countInterval)
                return false;

            _stepCounter = 0;
            return true;
        }
    }
}
