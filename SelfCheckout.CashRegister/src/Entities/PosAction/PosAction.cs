namespace SelfCheckout.CashRegister.Entities.PosAction
{
    /// <summary>
    /// An action the cash register asks the operator to take while a command runs (see PosActionType).
    /// </summary>
    public class PosAction
    {
        public string PosActionId { get; set; }

        public PosActionType Type { get; set; }

        public string Msg { get; set; }

        public string Msg2 { get; set; }
    }

    /// <summary>
    /// The operator's answer to a PosAction.
    /// </summary>
    public class PosActionResponse
    {
        public string PosActionId { get; set; }

        public PosActionResult Result { get; set; }
    }

    public class Identity
    {
        public string SiteId { get; set; }

        public int PosNumber { get; set; }

        public int PosOperatorNumber { get; set; }

        public string PosOperatorId { get; set; }
    }

    public class Language
    {
        public string CashierLanguage { get; set; }

        public string ClientLanguage { get; set; }
    }
}
