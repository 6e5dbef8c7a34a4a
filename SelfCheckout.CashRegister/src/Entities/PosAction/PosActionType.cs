namespace SelfCheckout.CashRegister.Entities.PosAction
{
    /// <summary>
    /// Available input's PosActionType list:
    /// 'ShowMessage' - represent operation for the message additional fields - Msg, Msg2: denote for the displaying information message,
    /// 'YesNoQuestion', 
    /// 'OkCancelQuestion: Msg - denote for the displaying message, Msg2 - denote for the details of the operation etc.,
    /// 'ListSelection': Msg, Msg2 - denote for the displaying message, Items - items for the selection, default value for the selection.
    /// 'Input': Msg - denote for the displaying message, InputOptions - for the known requested operation (eg: amount) 
    /// during the EnterNextAction command, otherwise: user selection of input kind (Numeric, Text ...), default value of the input field.
    /// 'PinPadAction' - Msg - denote for the displaying text on the screen, InputOptions - 
    /// serves as the input configuration (simple input and host secure input) which depend on certain 'dialogType' value.
    /// is used also another values of InputOptions: authorization timeout value 'authTimeout' and employee's username ('username').
    /// </summary>
    public enum PosActionType
    {
        ShowMessage,
        ShowInfoMessage,
        ShowErrorMessage,
        YesNoQuestion,
        OkCancelQuestion,
        ListSelection,
        Input,
        PinPadAction,
        WaitAction
    }
}
