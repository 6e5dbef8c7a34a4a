/*
 * After a receipt is finalized, checks whether weight is still on the scale and, if so, shows an
 * information dialog reporting it. CheckScale gates the whole check on a scale being present and
 * on configuration, ScaleWeightHelper supplies the current reading, and CreateMessage builds the
 * translated text for either a plain weight or a negative-weight warning.
 */
namespace SelfCheckout.Engine.EventHandlers;
using global::CashRegister.Base.Interfaces;
using Core.Configuration;
using Core.Types;
using SelfCheckout.Devices;
using SelfCheckout.Engine.Interfaces;
using SelfCheckout.Engine.Localization;
using SelfCheckout.Engine.Notifications;
using SelfCheckout.Engine.Services.Interfaces;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.Engine.Utils;
using System;

public class AfterReceiptFinalizationHandler : INotificationHandler
{
    private readonly IModalDialogService modalDialogService;
    private readonly ScaleWeightHelper scaleWeightHelper = ScaleWeightHelper.Instance;
    private readonly TranslationSource translationSource = TranslationSource.Instance;
    
    public AfterReceiptFinalizationHandler(IModalDialogService modalDialogService)
    {
        this.modalDialogService = modalDialogService;
    }

    /// <summary>
    /// The notification itself is not inspected; the scale state at the moment of handling decides
    /// everything.
    /// </summary>
    public void Handle(INotification notificationToHandle)
    {
        if (CheckScale() && scaleWeightHelper.WeightTrackingEnabled)
        {
            var scaleWeight = scaleWeightHelper.Weight;
            if (scaleWeight == null)
            {
                return;
            }
            else if (scaleWeight.Code is ScaleErrorCode.Empty or ScaleErrorCode.UnknowWeight)
            {
                // An empty or unknown reading of exactly zero counts as a clear scale; any other
                // code, or any non-zero weight, leads to a dialog.
                if (scaleWeight.Weight == 0M)
                {
                    return;
                }
            }
            // Zero and positive weights get the plain text, so an Empty reading of 0.35 shows the
            // weight label with 0.35 kg, while -0.05 also gets the under-zero heading above it.
            if (scaleWeight.Weight >= 0M)
            {
                var message = MessageText.Generated(() => WeightError(scaleWeight));
                modalDialogService.ShowInformation(message, Recipient.UTC);
            }
            else
            {
                var message = MessageText.Generated(() => NegativeWeight(scaleWeight));
                modalDialogService.ShowInformation(message, Recipient.UTC);
            }
        }
    }

    private string? WeightError(ScaleWeight weight)
    {
        return CreateMessage(weight);
    }

    private string? NegativeWeight(ScaleWeight weight)
    {
        return CreateMessage(weight, "ScaleErrorCode.UnderZeroWeight");
    }

    private string CreateMessage(ScaleWeight weight, string? key = null)
    {
        var lbWeight = translationSource["label.weight"];
        var text = string.Format("{0}: {1} kg", lbWeight, weight.Weight);
        // Without a key only the weight line is returned; with one, the translated heading goes on
        // its own line above it.
        return key == null ? text : translationSource[key] + Environment.NewLine + text;
    }

    private bool CheckScale()
    {
        if (!Singleton<ScaleHolder>.Instance.HasScale())
        {
            return false;
        }

        var root = Config.Root;
        // A missing setting enables the check by default, while a value that cannot be read as a
        // boolean disables it.
        if (!root.HasNode("CheckScaleAfterReceiptFinalization"))
        {
            return true;
        }

        try
        {
            return root["CheckScaleAfterReceiptFinalization"].GetBool();
        }
        catch (Exception)
        {
            return false;
        }
    }

    public Type NotificationType
    {
        get
        {
            return typeof(AfterReceiptFinalization);
        }
    }
}
