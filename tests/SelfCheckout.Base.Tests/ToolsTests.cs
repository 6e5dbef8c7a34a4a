/*
 * Covers three helpers: SimpleGuard's counting of failures, RepetitionActionSink's folding of
 * repeated messages, and GetListHashCode on an empty list.
 */
using System.Collections.Generic;
using SelfCheckout.Tools;
using SelfCheckout.Tools.Communication;
using SelfCheckout.Tools.ErrorHandlers;
using Xunit;

namespace SelfCheckout.Base.Tests
{
    public class ToolsTests
    {
        [Fact]
        public void GuardTripsAfterFiveFailuresAndRecoversOnSuccess()
        {
            var guard = new SimpleGuard();
            for (int i = 0; i < 5; i++)
            {
                guard.Check();
                guard.Fail();
            }

            // Opened with five failures: the next check trips the guard; a closed guard refuses until it has waited five checks.
            Assert.Throws<SimpleGuard.CheckException>(() => guard.Check());
            // While the guard is closed, each refused check is still followed by Fail. After five
            // such checks, the guard lets a check through again.
            for (int i = 0; i < 5; i++)
            {
                Assert.Throws<SimpleGuard.CheckException>(() => guard.Check());
                guard.Fail();
            }

            guard.Check();
            // Once Success has been reported, the next check passes as well.
            guard.Success();
            guard.Check();
        }

        [Fact]
        public void RepeatedErrorsAreReportedOnceWithTheirCount()
        {
            var lines = new List<string>();
            var sink = new RepetitionActionSink(lines.Add);

            foreach (var message in new[] { "no scale", "no scale", "no scale", "timeout" })
            {
                sink.Execute(message);
            }

            // The first message goes out at once. Its two repeats come out as one "2 x" line,
            // ahead of the next different message.
            Assert.Equal(new[] { "no scale", "2 x no scale", "timeout" }, lines);
        }

        [Fact]
        public void AnEmptyListHashesToZero()
        {
            Assert.Equal(0, new List<string>().GetListHashCode());
        }
    }
}
