/*
 * Adds no members; it carries only the inherited Success flag.
 */
namespace SelfCheckout.SecurityScale.UniversalController.Services.Entities
{
    class CommitWeightResponse : WeightManagementResponse
    {

    }
}
