/*
 * Builds Plu objects from a typed weight string through the default weight mask or from an
 * unrecognized code, and computes EAN check digits.
 */
using Core.Plu.DecodingPolicies;
using Core.Plu.GS1;
using Core.Resources;
using Core.Types;
using System;

namespace Core.Plu
{
	public class DefaultWeightPluMatchException : Exception
	{
		public DefaultWeightPluMatchException(string str)
			: base(str)
		{
		}
	}


	public class PluTools
	{
		public static Plu GetWeightPluFromString(string plu)
		{
			// Requires a default configuration to be installed; DefaultConfig is null until
			// SetDefaultConfig runs.
			PluMask mask = PluConfigurationManager.Instance.DefaultConfig.DefaultWeightMask;
            char[] weightInputMask = new char[plu.Length];
            
            for(int i = 0; i < weightInputMask.Length; i++)
            {
                weightInputMask[i] = PluMask.AnyDigitInMaskChar;
            }
            
            // The input must fit the default mask's span from its first to last N, or this throws.
            // Example: 2NNNNNWWWWWK spans 5, so a 6-digit input fails.
            if(mask == null || (mask.Mask.LastIndexOf(PluMask.AnyDigitInMaskChar) - mask.Mask.IndexOf(PluMask.AnyDigitInMaskChar) + 1) < plu.Length)
            {
                throw new DefaultWeightPluMatchException(EnglishResources.GetString("Core.Plu.DefaultWeightPluMatchError", new object[0]));
            }
            
			// An all-N pattern as long as the input, so db conversion copies the whole input,
			// left-padded with zeros, into the db pattern's N run and zeroes other letter runs.
			PluMask weightInputPluMask = new PluMask(new string(weightInputMask), mask);
			
            return new Plu(new MaskedPluDecodingPolicy(mask, weightInputPluMask.GetDBPlu(plu)));
		}

        [NotNull]
        public static Plu CreateUnknownPlu([NotNull]string plu)
		{
			return new Plu(new UnknownPluDecodingPolicy(plu));
		}

		public static char GetEanControlDigitOmmitingLastChar(string input)
		{
			if (input.Length > 0)
			{
				return GetEanControlDigit(input.Substring(0, input.Length - 1));
			}
			else
			{
				return '0';
			}
		}
        
        /// <summary>
        /// Weights digits 3, 1, 3 starting from the rightmost one and returns the digit to append;
        /// 2901234 sums to 37 and gives '3', and empty input gives '0'.
        /// </summary>
        public static char GetEanControlDigit(string input)
        {
			int sum = 0;
			bool isLastDigit = true;
	    	for (int j = input.Length-1; j >= 0; j--)
			{
				int digit = input[j]-'0';
				if (isLastDigit)
				{
					sum += digit * 3;
				}
				else
				{
					sum += digit;
				}
				isLastDigit = !isLastDigit;
			}
			return (char)((10-sum%10)%10+'0');
        }
	}
}
