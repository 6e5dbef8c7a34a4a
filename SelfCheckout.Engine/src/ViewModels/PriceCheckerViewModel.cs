/*
 * Drives the price-check screen: each barcode event is sent to the price checker service, and the
 * answer is exposed through CurrentProduct and PriceCheckerState for binding. An idle loop runs on
 * the thread pool, is queued by the constructor and queued again on reactivation, and polls every
 * 500 ms. It closes the screen once the time since the last event or activation reaches the
 * configured idle time. lastScanProductTime and stopIdlenessDetectionThread are shared between
 * that loop and the UI/event path and are only touched under syncRoot. The stop flag set on
 * timeout tells OnActivate that a new loop must be queued.
 */
using System;
using System.Threading;
using Core.Multithreading;
using Core.Types;
using SelfCheckout.Engine.Interfaces.Configurations;
using SelfCheckout.Engine.Interfaces.Events;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.Engine.ViewModels.AbstractClasses;
using SelfCheckout.Engine.ViewModels.Tools;

namespace SelfCheckout.Engine.ViewModels
{
    [NavigationTarget("PriceCheck")]
    public class PriceCheckerViewModel : ScreenWithCustomBarcodeHandling
    {
        private bool showBackButton;
        private readonly IPriceCheckerService priceCheckerService;
        /// <summary>
        /// Guards lastScanProductTime and stopIdlenessDetectionThread, which the idle loop reads on
        /// a pool thread.
        /// </summary>
        private readonly object syncRoot = new object();
        /// <summary>
        /// Null until the first activation or event; while it is null the idle loop never times
        /// out.
        /// </summary>
        private DateTime? lastScanProductTime;
        private bool stopIdlenessDetectionThread;
        private PriceCheckProduct currentProduct;
        private PriceCheckerState priceCheckerState;

        public PriceCheckerViewModel(IEventService eventService, IPriceCheckerService priceCheckerService) : base(eventService)
        {
            this.priceCheckerService = priceCheckerService;
            priceCheckerState = PriceCheckerState.WaitingForBarcode;
            ThreadPool.QueueUserWorkItem(state => PriceCheckerIdlenessThread());
        }

        public PriceCheckProduct CurrentProduct
        {
            get => currentProduct;
            set
            {
                if (value == this.currentProduct)
                {
                    return;
                }
                this.currentProduct = value;
                NotifyOfPropertyChange(nameof(CurrentProduct));
            }
        }

        public PriceCheckerState PriceCheckerState
        {
            get => this.priceCheckerState;
            set
            {
                if (value == this.priceCheckerState)
                {
                    return;
                }
                this.priceCheckerState = value;
                NotifyOfPropertyChange(nameof(PriceCheckerState));
            }
        }

        /// <summary>
        /// Any event resets the idle timer, not only barcodes. The timestamp is refreshed again
        /// after the service call, so time spent waiting for the lookup is not counted as idleness.
        /// </summary>
        public override void Handle(IEvent eventToHandle, Action setBusyAction, Action setIdleAction)
        {
            lock (syncRoot)
            {
                lastScanProductTime = DateTime.Now;
            }
            var barcodeEnteredEvent = eventToHandle as BarcodeEnteredEvent;
            if (barcodeEnteredEvent == null)
            {
                return;
            }

            var response = priceCheckerService.RequestPrice(barcodeEnteredEvent.Barcode.Code);
            lock (syncRoot)
            {
                lastScanProductTime = DateTime.Now;
            }
            // A null response or a missing product name gives ProductNotFound, and CurrentProduct
            // keeps whatever product was shown before.
            if (response?.ProductName == null)
            {
                PriceCheckerState = PriceCheckerState.ProductNotFound;
                return;
            }

            // The response's ReferencePrice is shown as LowestHistoricalPrice. BonusBuyPrice is
            // not filled here, so it stays null.
            CurrentProduct = new PriceCheckProduct()
            {
                ProductName = response.ProductName,
                SaleMeasureUnitName = response.SaleMeasureUnitName,
                PromotionalPrice = response.PromotionalPrice,
                RegularPrice = response.RegularPrice,
                LowestHistoricalPrice = response.ReferencePrice,
            };
            PriceCheckerState = PriceCheckerState.ProductFound;
        }

        public bool ShowBackButton
        {
            get => showBackButton;
            set
            {
                if (value == this.showBackButton)
                {
                    return;
                }
                this.showBackButton = value;
                NotifyOfPropertyChange(nameof(ShowBackButton));
            }
        }

        /// <summary>
        /// Resetting the timestamp gives a freshly shown screen a full idle period. A loop is
        /// queued again only if the previous one stopped itself on timeout, which avoids starting a
        /// second loop while one is still polling.
        /// </summary>
        protected override void OnActivate()
        {
            base.OnActivate();
            lock (syncRoot)
            {
                lastScanProductTime = DateTime.Now;
                if (stopIdlenessDetectionThread)
                {
                    stopIdlenessDetectionThread = false;
                    ThreadPool.QueueUserWorkItem(state => PriceCheckerIdlenessThread());
                }
            }
        }

        /// <summary>
        /// A way of creating an asynchronous timer since creating timers from the UI thread is not the wisest of ideas.
        /// </summary>
        private void PriceCheckerIdlenessThread()
        {
            // The loop ends when ThreadManager reports it is no longer running, when the stop flag
            // is set, or after it closes the screen. Example: with IdleTimeInSeconds at 30 and the
            // last event at time t, the first poll at or after t+30 s sets the flag and closes the
            // screen.
            while (ThreadManager.Instance.IsRunning)
            {
                Thread.Sleep(500);
                DateTime? currentLastScanTime;
                lock (syncRoot)
                {
                    if (stopIdlenessDetectionThread)
                    {
                        break;
                    }
                    currentLastScanTime = lastScanProductTime;
                }
                if (currentLastScanTime.HasValue)
                {
                    // Elapsed time is computed outside the lock from the copied value, so a scan
                    // that arrives meanwhile only counts on the next poll.
                    var result = DateTime.Now - currentLastScanTime.Value;
                    if (result.TotalSeconds >= Singleton<ApplicationConfiguration>.Instance.PriceChecker.IdleTimeInSeconds)
                    {
                        lock (syncRoot)
                        {
                            // The flag is set before TryClose, so a later OnActivate sees that
                            // this loop has ended and queues a new one.
                            this.stopIdlenessDetectionThread = true;
                        }
                        this.TryClose();
                        break;
                    }
                }
            }
        }
    }

    public class PriceCheckProduct
    {
        public string ProductName { get;  set; }
        public string SaleMeasureUnitName { get; set; }
        public decimal? RegularPrice { get; set; }
        public decimal? PromotionalPrice { get; set; }
        public decimal? BonusBuyPrice { get; set; }
        public decimal? LowestHistoricalPrice { get; set; }
    }
}
