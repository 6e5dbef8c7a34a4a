/*
 * Holds one check header for a shift: its ids, type, order numbers, date, total and cashier. It
 * also derives a display label from the type, for showing the record.
 */
using System;
using CashRegister.Core;
using System.Data.SQLite;

namespace CashRegister.DB
{
    public class DBCheckHead
    {
        public int ShiftId { get; set; }
        public Guid Uid { get; set; }
        public DBCheckHeadsType HeadType { get; set; }
        /// <summary>
        /// Maps HeadType to a fixed Ukrainian label. Any value without a case, including an integer
        /// cast to the enum, yields an empty string rather than an exception.
        /// </summary>
        public string HeadTypeName
        {
            get
            {
                switch (HeadType)
                {
                    case DBCheckHeadsType.Fiscal: return "Фіскальний чек";
                    case DBCheckHeadsType.OpenShift: return "Відкриття зміни";
                    case DBCheckHeadsType.CloseShift: return "Закриття зміни";
                    case DBCheckHeadsType.FiscalReturn: return "Видатковий чек";
                    case DBCheckHeadsType.InFunds: return "Службове внесення";
                    case DBCheckHeadsType.OutFunds: return "Службова видача";
                    case DBCheckHeadsType.ZReport: return "Z-звіт";
                    default: return string.Empty;
                }
            }
        }
        public long OrderNum { get; set; }
        /// <summary>
        /// Nullable, so a header can be held with no tax-side number set.
        /// </summary>
        public long? OrderTaxNum { get; set; }
        public DateTime OrderDate { get; set; }
        public decimal TotalSum { get; set; }
        public string Cashier { get; set; }
    }
}
