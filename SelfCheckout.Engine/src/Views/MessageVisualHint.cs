/*
 * Lists visual hints for messages; Info and Help each have an Unskippable variant.
 */
namespace SelfCheckout.Engine.Views
{
    public enum MessageVisualHint
    { 
        None,
        Info,
        InfoUnskippable,
        Question,
        Welcome,
        Farewell,
        Lock,
        Help,
        HelpUnskippable,
        Weight,
        Bag
    }
}
