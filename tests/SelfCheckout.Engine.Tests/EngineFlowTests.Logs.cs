/*
 * Checks two things on the lane that the EngineFlowTests constructor sets up: what the engine
 * writes to its event log, and how the performance indicator collector totals indicators that
 * share a name.
 */
using System;
using System.IO;
using System.Linq;
using Autofac;
using Caliburn.Micro;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Measures;
using SelfCheckout.Engine.Notifications;
using Xunit;

namespace SelfCheckout.Engine.Tests
{
    public partial class EngineFlowTests
    {
        // logs\SelfCheckoutEvents.log beside the program (a plain file of that name where backslashes are not mapped)
        private static string EventLog()
        {
            // Searches every folder under the base directory and takes the first path that ends in
            // the log's name, so the log is found whether the backslashes became folders or stayed
            // in the file name.
            var file = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*", SearchOption.AllDirectories)
                .FirstOrDefault(f => f.EndsWith("SelfCheckoutEvents.log"));
            // When there is no log yet, an empty string is returned, and a caller's "before"
            // length counts as 0.
            if (file == null) return "";
            // FileShare.ReadWrite lets this read proceed while another writer still has the file
            // open.
            using (var reader = new StreamReader(new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                return reader.ReadToEnd();
        }

        [Fact]
        public void TheEventLogTellsOfTheOpenedAndVoidedReceipt()
        {
            // Only the text appended after this length is checked, so entries left by earlier
            // tests in the same log cannot satisfy the assertions.
            int before = EventLog().Length;
            OpenReceiptWith("5900000000024");
            container.Resolve<IArticlesService>().VoidReceipt(VoidRequester.Customer, dialogs).Wait();

            string written = EventLog().Substring(before);
            Assert.Contains("<OpenTransactionEvent>", written);
            Assert.Contains("<VoidedBy>Customer</VoidedBy>", written);
        }

        [Fact]
        public void PerformanceIndicatorsAreSummedByName()
        {
            var collector = new PerformanceIndicatorCollector(container.Resolve<Services.Interfaces.IEventService>());
            var events = container.Resolve<IEventAggregator>();

            events.PublishOnUIThread(new PerformanceIndicatorNotification(new PerformanceIndicator("CalledForHelp", TimeSpan.FromSeconds(10))));
            events.PublishOnUIThread(new PerformanceIndicatorNotification(new PerformanceIndicator("CalledForHelp", TimeSpan.FromSeconds(5))));

            // The notifications are published through the aggregator, so the test polls until both
            // indicators of the one name are counted. The 10 s and 5 s durations give the single
            // entry its 15 s total.
            WaitFor(() => collector.GetAll().Any(pi => pi.TotalCount == 2));
            Assert.Equal(15, collector.GetAll().Single().TotalDurationTime.TotalSeconds);
        }
    }
}
