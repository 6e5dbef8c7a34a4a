/*
 * Holds one shift: database key, shift number, optional start and end times, operator and taxpayer
 * details, and fiscal and local register numbers.
 */
using System;

namespace CashRegister.DB
{
    public class DBShift
    {
        public int DBId { get; set; }
        public long ShiftId { get; set; }
        /// <summary>
        /// Both dates are nullable, so a shift can be stored before it has an end time.
        /// </summary>
        public DateTime? DateBeg { get; set; }
        public DateTime? DateEnd { get; set; }
        public string OperDRFO { get; set; }
        public string OperNAME { get; set; }
        public string TaxTin { get; set; }
        public string TaxName { get; set; }
        public long RROFiscal { get; set; }
        public int RROLocal { get; set; }
    }
}
