namespace SelfCheckout.Engine.Interfaces
{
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
      StartScanning,
      ItemNotFound,
      ItemRemoval
   }
}
