/*
 * Holds the assisted-mode scope. CustomerTransaction aliases Transaction, and the property
 * defaults to None.
 */
namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class AssistedModeConfiguration
   {
      public OperatingScopeType OperatingScope { get; set; }

      public enum OperatingScopeType
      {
         None,
         Transaction,
         CashierShift,
         CustomerTransaction = Transaction
      }
   }
}
