/*
 * Maps the module's two access right ids to display names, with a generic fallback for any other
 * id.
 */
using System.Collections.Generic;
using SelfCheckout.Engine.ViewModels.AttendantCommands;

namespace SelfCheckout.SecurityScale.ViewModels
{
    internal static class SecurityScaleAccessRights
    {
        /// <summary>
        /// The ids are properties rather than fields, so they are ready when this initializer runs.
        /// Equal ids would make Add throw during type initialization.
        /// </summary>
        static readonly Dictionary<string, string> AccessRightNames = new Dictionary<string, string>
        {
            {WeightOperations, "Obsługa wagi bezpieczeństwa" },
            {WeightManagement, "Zarządzanie wagą bezpieczeństwa" },
        };


        public static string WeightOperations => AccessRightIds.VoidTransactionScoRight;
        public static string WeightManagement => "{9ED942C0-152A-43A1-9C37-C75F1CDC38C6}";
        
        public static string GetAccessRightDisplayName(string accessRightId)
        {
            if (AccessRightNames.ContainsKey(accessRightId))
                return AccessRightNames[accessRightId];

            return $"AccessRight {accessRightId}";
        }
    }
}
