/*
 * Tracks an attendant username and stamps LastUpdate with local time whenever the name is set.
 * Clone makes a shallow copy, which is independent here because both fields hold immutable values.
 */
using System;

namespace SelfCheckout.Engine.Interfaces.AttendantServices
{
   public class AttendantInformation : ICloneable
   {
      private string username;

      public string Username
      {
         get => username;
         set
         {
            username = value;
            LastUpdate = DateTime.Now;
         }
      }

      public DateTime? LastUpdate { get; set; }

      public object Clone()
      {
         return MemberwiseClone();
      }
   }
}
