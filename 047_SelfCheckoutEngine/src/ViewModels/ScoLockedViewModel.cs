/*
 * Screen shown while an attendant keeps the lane blocked (BlockScoCommand); the lane light shows
 * the locked pattern while it is open.
 */
using Caliburn.Micro;

namespace SelfCheckout.Engine.ViewModels
{
    public class ScoLockedViewModel : Screen
    {
    }
}
