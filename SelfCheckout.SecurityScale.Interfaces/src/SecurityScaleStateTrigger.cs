namespace SelfCheckout.SecurityScale.Interfaces
{
    /// <summary>
    /// The list of state change triggers
    /// </summary>
    public enum SecurityScaleStateTrigger
    {
        /// <summary>
        ///     No activity has been recorded.
        /// </summary>
        NoActivity, 
        
        /// <summary>
        ///     The receipt has finished.
        /// </summary>
        ReceiptFinished, 
        
        /// <summary>
        ///     A new receipt item was scanned.
        /// </summary>
        NewReceiptItem, 
        
        /// <summary>
        ///     The receipt items have been voided.
        /// </summary>
        VoidReceiptItems, 
        
        /// <summary>
        ///     An unexpected decrease in scales weight.
        /// </summary>
        UnexpectedWeightDecrease, 
        
        /// <summary>
        ///     An unexpected increase in scales weight.
        /// </summary>
        UnexpectedWeightIncrease, 
        
        /// <summary>
        ///     The scales weight has been reconciled.
        /// </summary>
        WeightReconciled, 
        
        /// <summary>
        ///     Assistance is required.
        /// </summary>
        AssistanceRequired, 
        
        /// <summary>
        ///     The scales are not empty.
        /// </summary>
        ScalesNotEmpty, 
        
        /// <summary>
        ///     The basket must be accepted before more items can be scanned.
        /// </summary>
        InitialBasketAcceptanceRequired, 
    }
}
