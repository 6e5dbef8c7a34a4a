/*
 * Contract for splitting a gross amount into tax and net parts.
 */
using Core.Types;

namespace Core.Tools
{
	public interface IVatRateCalculator
	{
		Decimal2 GetTaxFromGross( Decimal2 gross, Decimal2 value );

		Decimal2 GetNetFromGross( Decimal2 gross, Decimal2 value );
	}
}
