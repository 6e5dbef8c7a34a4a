namespace SelfCheckout.Engine.Events
{
	/// <summary>
	/// Reasons of notification the attendant by customer or machine.
	/// </summary>
	public enum AttendantNotificationReason
	{
		/// <summary>
		/// The customer summon.
		/// </summary>
		CustomerSummon,

		/// <summary>
		/// A message awaiting.
		/// </summary>
		MessageAwaiting,

		/// <summary>
		/// The paper ending.
		/// </summary>
		PaperEnding,

		/// <summary>
		/// Age article on receipt.
		/// </summary>
		AgeArticleOnReceipt,

		/// <summary>
		/// Age confirmation requied.
		/// </summary>
		AgeConfirmationRequied,

		/// <summary>
		/// The machine in the long-time idle.
		/// </summary>
		MachineIdle,

		/// <summary>
		/// Payment error.
		/// </summary>
		PaymentError,

        /// <summary>
        /// Visual verification article on receipt.
        /// </summary>
        ArticleForVisualVerification,

        /// <summary>
        /// Visual verification is required.
        /// </summary>
        VisualVerificationRequired
	}
}
