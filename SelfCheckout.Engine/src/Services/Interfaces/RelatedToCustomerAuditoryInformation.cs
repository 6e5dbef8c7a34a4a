/*
 * Plays an audio prompt for the customer by type and hands back a handle whose Stop ends that
 * playback; the enum lists the prompts, with AttendantIsComing as its default value.
 */
namespace SelfCheckout.Engine.Services.Interfaces
{
	public interface ICustomerAuditoryInformation
	{
		ICustomerAuditoryInformationPlaybackHandle PlayInformation(AuditoryInformationType informationType);
	}

	public interface ICustomerAuditoryInformationPlaybackHandle
	{
		void Stop();
	}

	public enum AuditoryInformationType
	{
		AttendantIsComing,
		PutItemOnWeight,
		SelectPayment,
		TakeYourItems,
		Farewell,
		PutItemOnSecurityScale,
		ReturnLastItemOnSecurityScale,
		RemoveLastItemFromSecurityScale,
		InvalidItemWeightOnSecurityScale,
		PutOwnBagOnSecurityScale,
		FollowPinPadCommands,
		IdlenessContinueQuestion,
		IdlenessCancelQuestion,
		FindProduct,
		SelectOption,
		PaymentRejected,
		DoNotPutItemOnSecurityScale,
		StartScanning
	}
}
