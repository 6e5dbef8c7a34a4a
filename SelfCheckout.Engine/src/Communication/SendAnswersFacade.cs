/*
 * Remembers the answers recently given to cash-register requests, keyed by each request's
 * MessageGuid, so repeated requests can be answered from memory. Each request kind has its own
 * list, which is read by a CheckInfMessageWasSend overload and filled by the matching SaveResult
 * overload. Callers check first and save only after handling, so a guid normally appears once per
 * list. The lists are bounded and drop their oldest entry, so a guid can be replayed only while it
 * is among the last five saved of its kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelfCheckout.CashRegister.Entities;
using SelfCheckout.CashRegister.Messages;
using SelfCheckout.CashRegister.Requests;
using SelfCheckout.Engine.Communication.Interfaces;

namespace SelfCheckout.Engine.Communication
{
    class SendAnswersFacade : ISendAnswersFacade
    {
        /// <summary>
        /// Cap for each list. Example: with guids A to E stored, saving F removes A and leaves B to
        /// F, so a repeat of A is then handled as new.
        /// </summary>
        private const int maxStoredResults = 5;

        /// <summary>
        /// Each entry pairs a guid with the option returned; a null option is a valid stored
        /// answer, told apart from a miss by the bool return value.
        /// </summary>
        private List<Tuple<string, BasicOption?>> sendPosMessages = new List<Tuple<string, BasicOption?>>();

        private List<Tuple<string, Tuple<BasicOption?, string>>> sendDataNeeded =
            new List<Tuple<string, Tuple<BasicOption?, string>>>();

        private List<Tuple<string, Tuple<BasicOption?, CustomerDto>>> sendCustomerData =
            new List<Tuple<string, Tuple<BasicOption?, CustomerDto>>>();

        /// <summary>
        /// The cancel and banner lists hold guids only, because those requests have no answer to
        /// replay.
        /// </summary>
        private List<string> sendCancels = new List<string>();

        private List<string> sendCancelInputs = new List<string>();

        private List<string> sendBanners = new List<string>();
        


        /// <summary>
        /// Scans in insertion order and compares guids with string equality, which is ordinal and
        /// case-sensitive; on a miss, result is set to null.
        /// </summary>
        public bool CheckInfMessageWasSend(PosMessage message, out BasicOption? result)
        {
            foreach (var r in this.sendPosMessages)
            {
                if (r.Item1 == message.MessageGuid)
                {
                    result = r.Item2;
                    return true;
                }
            }
            result = null;
            return false;
        }

        public bool CheckInfMessageWasSend(DataNeeded message, out Tuple<BasicOption?, string> result)
        {
            foreach (var r in this.sendDataNeeded)
            {
                if (r.Item1 == message.MessageGuid)
                {
                    result = r.Item2;
                    return true;
                }
            }
            result = null;
            return false;
        }

        public bool CheckInfMessageWasSend(CustomerEditRequest message, out Tuple<BasicOption?, CustomerDto> result)
        {
            foreach (var r in this.sendCustomerData)
            {
                if (r.Item1 == message.MessageGuid)
                {
                    result = r.Item2;
                    return true;
                }
            }
            result = null;
            return false;
        }

        /// <summary>
        /// List.Contains uses the same string equality as the scans above.
        /// </summary>
        public bool CheckInfMessageWasSend(CancelMessage message)
        {
            return this.sendCancels.Contains(message.MessageGuid);
        }

        public bool CheckInfMessageWasSend(CancelInput message)
        {
            return this.sendCancelInputs.Contains(message.MessageGuid);
        }

        public bool CheckInfMessageWasSend(BannerMessage message)
        {
            return this.sendBanners.Contains(message.MessageGuid);
        }



        /// <summary>
        /// Removing index 0 before adding keeps the list oldest-first, so it works as a five-entry
        /// FIFO; no check for an existing guid is made here.
        /// </summary>
        public void SaveResult(PosMessage message, BasicOption? result)
        {
            if (this.sendPosMessages.Count >= maxStoredResults)
            {
                this.sendPosMessages.RemoveAt(0);
            }
            this.sendPosMessages.Add(new Tuple<string, BasicOption?>(message.MessageGuid, result));
        }

        public void SaveResult(DataNeeded message, Tuple<BasicOption?, string> result)
        {
            if (this.sendDataNeeded.Count >= maxStoredResults)
            {
                this.sendDataNeeded.RemoveAt(0);
            }
            this.sendDataNeeded.Add(new Tuple<string, Tuple<BasicOption?, string>>(message.MessageGuid, result));
        }

        public void SaveResult(CustomerEditRequest message, Tuple<BasicOption?, CustomerDto> result)
        {
            if (this.sendCustomerData.Count >= maxStoredResults)
            {
                this.sendCustomerData.RemoveAt(0);
            }
            this.sendCustomerData.Add(new Tuple<string, Tuple<BasicOption?, CustomerDto>>(message.MessageGuid, result));
        }

        public void SaveResult(CancelMessage message)
        {
            if (this.sendCancels.Count >= maxStoredResults)
            {
                this.sendCancels.RemoveAt(0);
            }
            this.sendCancels.Add(message.MessageGuid);
        }

        public void SaveResult(CancelInput message)
        {
            if (this.sendCancelInputs.Count >= maxStoredResults)
            {
                this.sendCancelInputs.RemoveAt(0);
            }
            this.sendCancelInputs.Add(message.MessageGuid);
        }

        public void SaveResult(BannerMessage message)
        {
            if (this.sendBanners.Count >= maxStoredResults)
            {
                this.sendBanners.RemoveAt(0);
            }
            this.sendBanners.Add(message.MessageGuid);
        }
    }
}
