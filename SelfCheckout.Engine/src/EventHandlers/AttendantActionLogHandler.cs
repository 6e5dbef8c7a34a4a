/*
 * Writes a semicolon-separated log of attendant actions and of receipt starts and finishes, tagged
 * with shop and register numbers. On construction it polls the register once per second until it
 * gets those numbers, then stops polling and renames the attendant log file to include them. A
 * receipt stream is watched to log when a receipt opens and when a fully paid receipt closes, and
 * Handle logs each attendant action with the verified username. Internal errors go through
 * loggerSink rather than being thrown.
 */
namespace SelfCheckout.Engine.EventHandlers;
using log4net;
using log4net.Appender;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Notifications;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.CashRegister.Entities;
using System;
using System.IO;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reflection;
using SelfCheckout.CashRegister;
using SelfCheckout.Engine.Interfaces.AttendantServices;

public class AttendantActionLogHandler : INotificationHandler
{
    private string? shop;
    private string? cash;
    private ReceiptDto? currentReceipt;
    private readonly IDisposable cashInfoObservable;
    private readonly IAttendantService attendantService;
    private readonly LorleRelRegisterService cashRegisterService;
    /// <summary>
    /// Error text sink; DistinctUntilChanged means an exception repeating on every poll is logged
    /// once until its text changes.
    /// </summary>
    private readonly Subject<string> loggerSink = new Subject<string>();
    private readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public AttendantActionLogHandler(IAttendantService attendantService,
        LorleRelRegisterService cashRegisterService,
        IObservable<ReceiptDto?> receiptObservable)
    {
        this.attendantService = attendantService;
        this.cashRegisterService = cashRegisterService;

        loggerSink.DistinctUntilChanged()
            .Subscribe((logText) =>
            {
                logger.Debug(logText);
            });

        // Failures become null and are filtered out, so polling keeps going, and results are moved
        // onto the dispatcher before LoadShopNumbers runs.
        cashInfoObservable = Observable
            .Interval(TimeSpan.FromSeconds(1))
            .Select(x =>
            {
                try
                {
                    return cashRegisterService.GetCashRegisterInfo();
                }
                catch (Exception ex)
                {
                    loggerSink.OnNext($"AttendantActionLogHandler {ex}");
                    return null;
                }
            })
            .Where(info => info != null)
            .ObserveOnDispatcher()
            .Subscribe(LoadShopNumbers);

        // Repeated emissions of the same receipt are dropped so ObserveReceipt sees only changes.
        receiptObservable
            .DistinctUntilChanged()
            .Subscribe(ObserveReceipt);
    }

    private void LoadShopNumbers(CashRegister.Responses.CashRegisterInfo info)
    {
        // Numbers come from the first info received, with placeholder text for missing values; the
        // polling subscription is disposed on either branch so the timer stops.
        if (string.IsNullOrWhiteSpace(shop) && string.IsNullOrWhiteSpace(cash))
        {
            if (info != null)
            {
                try
                {                   
                    shop = info.ShopNumber ?? "NO SHOP NUMBER";
                    cash = info.CashRegisterNumber ?? "NO CASH NUMBER";
                    cashInfoObservable.Dispose();
                    SetLogPath();
                }
                catch (Exception ex)
                {
                    loggerSink.OnNext($"AttendantActionLogHandler {ex}");
                }
            }
        }
        else
        {
            cashInfoObservable.Dispose();
        }
    }

    public void SetLogPath()
    {
        string attendantAppenderName = "AttendantAppender";
        // The name is the current time to the minute, then the shop and register numbers, joined
        // by underscores.
        var fileName = string.Format("{0:yyyy-MM-dd_HH.mm}_{1}_{2}.log", DateTime.Now, shop, cash);

        foreach (var appender in LogManager.GetRepository().GetAppenders())
        {
            if (string.Compare(appender.Name, attendantAppenderName, StringComparison.OrdinalIgnoreCase) == 0)
            {
                if (appender is FileAppender fileAppender)
                {
                    var currentPath = fileAppender.File;
                    var currentFileExists = Path.GetFileName(currentPath);
                    // If the configured path ends in a file name, that name is swapped for the new
                    // one; otherwise the path is treated as a folder. ActivateOptions then reopens
                    // the appender on the new file.
                    if (!string.IsNullOrWhiteSpace(currentFileExists))
                    {
                        fileAppender.File = currentPath.Replace(currentFileExists, fileName);
                    }
                    else
                    {
                        fileAppender.File = Path.Combine(currentPath, fileName);
                    }
                    fileAppender.ActivateOptions();
                }
            }
        }
    }

    private void ObserveReceipt(ReceiptDto? nextReceipt)
    {
        try
        {
            // The transaction number comes from the receipt being left if there is one, else from
            // the new receipt, else stays none.
            string forReceiptId = "none";
            if (currentReceipt != null)
            {
                forReceiptId = string.Format("{0}", currentReceipt.TransactionNumber);
            }
            else if (nextReceipt != null)
            {
                forReceiptId = string.Format("{0}", nextReceipt.TransactionNumber);
            }

            var sharedInfo = $"{shop};{cash};{forReceiptId};NOT LOGGED";

            // A null-to-receipt change logs a start; a receipt-to-null change logs a finish only
            // when the paid value equals the total, so an unpaid receipt vanishing, or one receipt
            // replacing another, logs nothing.
            if (nextReceipt != null && currentReceipt == null)
            {
                logger.Info($"{sharedInfo};StarNewReceipt");
            }
            else if (currentReceipt != null && currentReceipt.NativePaymentTotalValue == currentReceipt.Payments?.NativePaymentPaidValue && nextReceipt == null)
            {
                logger.Info($"{sharedInfo};SuccessfulFinishReceipt");
            }
        }
        catch (Exception ex)
        {
            loggerSink.OnNext($"ObserveReceipt {ex}");
        }
        // Kept outside the try so the tracked receipt advances even when logging fails.
        currentReceipt = nextReceipt;
    }

    public void Handle(INotification notificationToHandle)
    {
        if (notificationToHandle is AttendantActionNotification notification)
        {
            var currentAction = notification.AdditionalLogInfo;
            string userName = "NOT LOGGED";
            if (attendantService != null && attendantService.AttendantVerified

                && attendantService.AttendantInformation != null

                && !string.IsNullOrWhiteSpace(attendantService.AttendantInformation.Username))
            {
                userName = attendantService.AttendantInformation.Username;
            }
            string forNumber = "NONE";
            if (cashRegisterService != null && cashRegisterService.Receipt != null)
            {
                forNumber = string.Format("{0}", cashRegisterService.Receipt.TransactionNumber);
            }
            // Fields are shop, register, transaction number or NONE, username or NOT LOGGED, and
            // the action text; shop and register stay empty until a poll succeeds.
            logger.Info($"{shop};{cash};{forNumber};{userName};{currentAction}");
        }
    }

    public Type NotificationType
    {
        get
        {
            return typeof(AttendantActionNotification);
        }
    }
}
