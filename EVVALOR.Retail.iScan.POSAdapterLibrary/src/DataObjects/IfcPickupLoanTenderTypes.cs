/*
 * An abstract holder for two lowercase tender-type strings: one for cash notes, one for cash
 * coins.
 */
using System;



namespace EVVALOR.Retail.iScan.POSAdapterLibrary.DataObjects

{

  public abstract class IfcPickupLoanTenderTypes

  {

    public const String CASH_NOTES = "cashnotes";

    public const String CASH_COINS = "cashcoins";

  }

}
