/*
 * Immutable bundle of attendant login inputs. Any of the three strings may be null, for example
 * when only identification info is given, so consumers must check each one before use.
 */
using Core.Types;

namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
   public class AttendantCredentials
   {
      public string Username { get; }
      public string Password { get; }

      public string IdentificationInfo { get; }

      public AttendantCredentials([CanBeNull]string username, [CanBeNull]string password, [CanBeNull]string identificationInfo)
      {
         Username = username;
         Password = password;
         IdentificationInfo = identificationInfo;
      }
   }
}
