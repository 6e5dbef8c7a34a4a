/*
 * Describes one goods item: its codes, name, unit, price, and tax and excise codes with rates.
 * DFSMaxLength attributes give the length limit of each text field.
 */
using CashRegister.Core;

namespace CashRegister.DB
{
    public class DBGoodsItem
    {
        public int DBId { get; set; }
        [DFSMaxLength(64)]
        public string Code { get; set; }
        [DFSMaxLength(15)]
        public string Uktzed { get; set; }
        [DFSMaxLength(128)]
        public string Name { get; set; }
        [DFSMaxLength(5)]
        public string UnitCode { get; set; }
        [DFSMaxLength(64)]
        public string UnitName { get; set; }
        public decimal? Price { get; set; }
        /// <summary>
        /// Tax and excise codes are one character each. Their rates and the price are nullable
        /// decimals, so any of them may be absent.
        /// </summary>
        [DFSMaxLength(1)]
        public string TaxCode { get; set; }
        public decimal? TaxPrc { get; set; }
        [DFSMaxLength(1)]
        public string ExciseCode { get; set; }
        public decimal? ExcisePrc { get; set; }
    }
}
