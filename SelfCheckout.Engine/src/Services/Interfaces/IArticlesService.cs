/*
 * Asynchronous article operations: adding articles, boarding passes and loyalty cards, removing
 * one position or all age articles, and signalling a positive or negative age check. The adding
 * calls take busy and idle callbacks, the same pair IEventHandler.Handle receives.
 */
using System;
using System.Threading.Tasks;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.CashRegister.Responses;

namespace SelfCheckout.Engine.Services.Interfaces
{
    public interface IArticlesService
    {
        Task AddArticle(string articlePlu, string articlePluAddon, PluInputMode pluInputMode, Action setBusyAction, Action setIdleAction);
        Task RemoveArticle(int positionNumber);
        Task RemoveAgeArticles();
        Task SignalCustomerAgeVerifiedPositively();
        Task SignalCustomerAgeVerifiedNegatively();
        Task AddBoardingPass(string flightNumber, string destinationAirport, string boardingPassNumber, Action setBusyAction, Action setIdleAction);
        Task AddLoyaltyCard(string loyaltyCardNumber, LoyaltyCardType type, PluInputMode pluInputMode, Action setBusyAction, Action setIdleAction, bool stateTransition = false);
    }
}
