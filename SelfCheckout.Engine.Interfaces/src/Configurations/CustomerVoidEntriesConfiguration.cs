/*
 * Settings for which receipt entries a customer may void: a mode, plus lists of named, switchable
 * requirements and restrictions, each carrying name/value attributes. Nothing here creates the
 * lists, so both start null.
 */
using System.Collections.Generic;

namespace SelfCheckout.Engine.Interfaces.Configurations
{
   public sealed class CustomerVoidEntriesConfiguration
   {
      public enum VoidEntryByCustomerMode
      {
         None,
         Last,
         All
      }

      public VoidEntryByCustomerMode Mode { get; set; }
      public List<VoidEntryRequirementConfiguration> Requirements { get; set; }
      public List<VoidEntryRestrictionConfiguration> Restrictions { get; set; }
   }

   /// <summary>
   /// Requirements and restrictions have the same shape; only the list an entry sits in tells the
   /// two apart.
   /// </summary>
   public sealed class VoidEntryRequirementConfiguration
   {
      public string Name { get; set; }
      public bool Enabled { get; set; }
      public List<VoidEntryAttribute> Attributes { get; set; }
   }

   public sealed class VoidEntryRestrictionConfiguration
   {
      public string Name { get; set; }
      public bool Enabled { get; set; }
      public List<VoidEntryAttribute> Attributes { get; set; }
   }

   public sealed class VoidEntryAttribute
   {
      public string AttrName { get; set; }
      public string Value { get; set; }
   }
}
