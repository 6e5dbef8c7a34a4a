/*
 * Describes one PLU pattern in which digits must match exactly and letters mark fields, such as C
 * for value, W for weight and K for check digit. IsMatchWithPlu tests a scanned PLU against the
 * pattern. ConvertToMask rewrites a matching PLU into a named target pattern, such as db or full,
 * by copying letter runs and computing K digits. The weight and value readers scale the W and C
 * runs. Features come from configuration, and the type feature decides the PluType.
 */
using Core.Resources;
using Core.Types;
using System;
using System.Collections;

namespace Core.Plu
{
	public class PluMask
	{
		public static readonly char ValueInMaskChar = 'C';
		public static readonly char WeightInMaskChar = 'W';
		public static readonly char CheckDigitInMaskChar = 'K';
		public static readonly char SecondCheckDigitInMaskChar = 'V';
		public static readonly char AnyDigitInMaskChar = 'N';
		public static readonly string FullExtendMaskXmlName = "full";
		public static readonly string DbExtendMaskXmlName = "db";
		public static readonly string WeightExtendMaskXmlName = "weight";
		private string mask;
		private int priority;
		private PluType type;
		private Hashtable features;
		private Hashtable extendMasks;

		internal PluMask(string mask, int priority, Hashtable features, Hashtable extendMasks)
		{
			// Uppercased so lowercase letters in the file still match the field letters; the
			// pattern must not be null.
			this.mask= mask.ToUpper();
			this.features = features;
			this.extendMasks = extendMasks;
			this.priority = priority;

            if (HasFeature("type"))
            {
			    // Only the first character of the type value counts: C, W and G pick their type,
			    // and anything else gives Normal. With no type feature, type stays null.
			    this.type = FromMaskedChar(GetFeature("type").Value[0]);
            }
		}

		/// <summary>
		/// Takes a different pattern but shares, without copying, the source mask's priority,
		/// feature table and extension table.
		/// </summary>
		internal PluMask(string mask, PluMask maskToCopy)
		{
			this.mask = mask.ToUpper();
			this.features = maskToCopy.features;
			this.extendMasks = maskToCopy.extendMasks;
			this.priority = maskToCopy.priority;
            
			if (HasFeature("type"))
            {
				this.type = FromMaskedChar(GetFeature("type").Value[0]);
            }
		}

		public string Mask
		{
			get
			{
				return mask; 
			}
		}

		public bool HasType
		{
			get 
			{
				return type != null;
			}
		}

		public PluType Type
		{
			get 
			{
				if( type == null )
				{
					throw new Exception(EnglishResources.GetString("Core.Plu.TypeNotSet", new object[0]));
				}
				else
				{
					return type;
				}
			}
		}

		public int Priority
		{
			get
			{
				return priority;
			}
		}

	    /// <summary>
	    /// Matches when the lengths are equal, every PLU character is a digit, and every digit in
	    /// the pattern equals the PLU's; letter positions take any digit. Example: 29WWWWWK matches
	    /// 29012345 but not 28012345 or 2901234.
	    /// </summary>
	    public bool IsMatchWithPlu(string plu)
		{
			
			if(plu.Length != mask.Length)
			{
				return false;
			}
			else
			{
				for(int index = 0; index < plu.Length; index++)
				{
					if( !Char.IsDigit(plu[index]) )
					{
						return false;
					}
					else if(Char.IsDigit(mask[index]) && (plu[index] != mask[index]) )
					{
						return false;
					}
				}
				return true;
			}
		}

		public bool IsConvertibleToMask(string maskName)
		{
			return extendMasks.Contains(maskName);
		}

		/// <summary>
		/// Funkcja kopiuje do newPlu fragment plu odpowiadający obszarowi maski, który zaczyna się od newPluIndex.
		/// Nadmiarowe miejsca na początku obszaru wypełnia zerami.
		/// </summary>
		/// <param name="originalPlu">oryginalny plu</param>
		/// <param name="newPlu">znaki maski docelowej, które mają zostać wypełnione znakami plu</param>
		/// <param name="newPluIndex">indeks miejsca, od którego należy rozpocząc kopiowanie do newPlu</param>
		/// <returns>indeks ostatniego wypełnionego znaku w newPlu</returns>
		private int CopyPluPart(string originalPlu, char[] newPlu, int newPluIndex)
		{
			char targetChar = newPlu[newPluIndex]; //targetChar to może być na przykład N
			int originalPluIndex = mask.IndexOf(targetChar); // wyznacza index w oryginalnym maski; na przykład w maskie 2NN55NN pierwsze powtórzenie N ma na indeks 1			
			if (originalPluIndex >= 0) 
			{
				// Finds the end of the first contiguous run of this letter in the source pattern;
				// a later, separate run of the same letter is not used.
				int lastIndexOfTargetCharInMask = originalPluIndex;
				while (lastIndexOfTargetCharInMask + 1 < mask.Length && mask[lastIndexOfTargetCharInMask + 1] == targetChar)
					lastIndexOfTargetCharInMask++;
				int targetCharLen = 0;
				for (int x = newPluIndex; x < newPlu.Length && newPlu[x] == targetChar; x++)
					targetCharLen ++;
				
				// Writes as many zeros as the target run is longer than the source run. Example:
				// source 29WWWWWK has W at indexes 2 to 6, so a target run of seven W gives 7 - 6
				// + 2 - 1 = 2 zeros, and PLU 29012345 becomes 0001234 there.
				for (int x = 0; x < targetCharLen - lastIndexOfTargetCharInMask + originalPluIndex - 1; x++)
					newPlu[newPluIndex++] = '0';
				// When the target run is shorter, no zeros are written and only the leading digits
				// of the source run are copied.
				while ((newPluIndex < newPlu.Length) && (newPlu[newPluIndex] == targetChar))
				{   // tutaj nastepuje kopia znakow plu z obszaru maski
					newPlu[newPluIndex] = originalPlu[originalPluIndex];
					originalPluIndex++;
					newPluIndex++;
				}			
			}
			else
			{ // obszar, ktorego nie ma w masce zrodlowej, wypelniany jest zerami
				while ((newPluIndex < newPlu.Length) && (newPlu[newPluIndex] == targetChar))
				{
					newPlu[newPluIndex] = '0';
					newPluIndex++;
				}
			}
			// Returns the last filled index so the caller's loop increment lands on the first
			// character after the run.
			return newPluIndex - 1;
			 
		}

		/// <summary>
		/// Walks the target pattern left to right. N, C, W and V runs are filled from this mask's
		/// run of the same letter, any other character is kept, and K gets a check digit over
		/// everything before it.
		/// </summary>
		public string ConvertToMask(string plu, string extendMaskName)
		{
			string result = plu;  // funkcja zwroci result, jesli maski nie bylo
			if( IsConvertibleToMask(extendMaskName) ) 
			{
				char[] maskArray = ((PluExtentionMask)extendMasks[extendMaskName]).Value.ToCharArray();
				for(int i = 0; i < maskArray.Length; i++)
				{
					if ( maskArray[i] == AnyDigitInMaskChar
						|| maskArray[i] == ValueInMaskChar 
						|| maskArray[i] == WeightInMaskChar 
						|| maskArray[i] == SecondCheckDigitInMaskChar )
					{
						i = CopyPluPart(plu, maskArray, i);
                    }
                    else if (maskArray[i] == CheckDigitInMaskChar)
                    {
                        // Digits before K are summed alternately into weight at even indexes and
                        // parity at odd ones. The group ending right before K is tripled, and any
                        // non-digit before K makes CharToInt throw.
                        int weight = 0;
                        int parity = 0;
                        bool evenwieght = true;
                        for(int j = 0; j < i; j++)
                        {
                            if(evenwieght)
                            {
                                weight = weight + CharToInt(maskArray[j]);
                            }
                            else
                            {
                                parity = parity + CharToInt(maskArray[j]);
                            }
                            evenwieght = evenwieght == false;
                            // evenwieght works like flip-flop
                        }                        
                        // Example: 2901234 before K gives weight 2+0+2+4 = 8 and parity 9+1+3 =
                        // 13. After seven flips evenwieght is false, so lastEven = 3*8+13 = 37 and
                        // K becomes 3.
                        int lastEven = evenwieght ? (3 * parity) + weight : (3 * weight) + parity;
                        // the following algorithm is the modulo 10 algorithm
                        maskArray[i] = IntToChar((10 - lastEven % 10) % 10);
                    }					
				}
				result = new string(maskArray);
			}
			return result;
		}

		public bool HasWeight
		{
			get 
			{
				// Needs a type feature: with none, type is null and reading this throws.
				return type.Value == PluTypeEnum.Weight;
			}
		}

		public bool HasValue
		{
			get 
			{
				// A value type alone is not enough; the pattern must also contain a C run.
				return type.Value == PluTypeEnum.Value
					&& mask.IndexOf(ValueInMaskChar) >= 0;
			}
		}

		public string GetDBPlu(string plu)
		{
			return ConvertToMask(plu, DbExtendMaskXmlName);
		}

		public string GetFullPlu(string plu)
		{
			return ConvertToMask(plu, FullExtendMaskXmlName);
		}

		private int CharToInt(char ch)
		{
			switch(ch)
			{
				case '0':
					return 0;
				case '1':
					return 1;
				case '2':
					return 2;
				case '3':
					return 3;
				case '4':
					return 4;
				case '5':
					return 5;
				case '6':
					return 6;
				case '7':
					return 7;
				case '8':
					return 8;
				case '9':
					return 9;
				default:
					throw new Exception(EnglishResources.GetString("Core.Plu.CannotCastCharToInt", new object[] { ch }));
			}
		}

		private char IntToChar(int number)
		{
		    switch(number)
			{
				case 0:
					return '0';
				case 1:
					return '1';
				case 2:
					return '2';
				case 3:
					return '3';
				case 4:
					return '4';
				case 5:
					return '5';
				case 6:
					return '6';
				case 7:
					return '7';
				case 8:
					return '8';
				case 9:
					return '9';
				default:
					throw new Exception(EnglishResources.GetString("Core.Plu.CannotCastIntToChar", new object[] { number }));
			}
		}

		/// <summary>
		/// Patterns not ending in K always pass. Otherwise all digits but the last go through the
		/// same alternating sum, and the result must equal the last digit, so 29012343 passes
		/// because 2901234 yields 3.
		/// </summary>
		public bool IsCheckDigitCorrect(string plu)
		{
			if(Mask[Mask.Length - 1] != CheckDigitInMaskChar)
			{
				return true;
			}
            
            bool evenwieght = true;
            int weight = 0;
            int parity = 0;
            for(int i = 0; i < plu.Length - 1; i++)
            {
                if( evenwieght )
                {
                    weight = weight + CharToInt(plu[i]);
                }
                else
                {
                    parity = parity + CharToInt(plu[i]);
                }
                evenwieght = evenwieght == false;
            }
                   
			
            int lastEven = evenwieght ? (3 * parity) + weight : (3 * weight) + parity;

            // the following algorithm is the modulo 10 algorithm
			return (10 - lastEven % 10) % 10 == CharToInt(plu[plu.Length - 1]);
		}

        /// <summary>
        /// Reads the span from the first to the last W and multiplies by 0.001: with 29WWWWWK and
        /// PLU 29012345, the digits 01234 give 1.234. No W gives 0.
        /// </summary>
        public Decimal3 GetWeightFromPlu(string plu)
        {
		    Decimal3 weight = (Decimal3)0;
		    int index = Mask.IndexOf(WeightInMaskChar);
            int length = Mask.LastIndexOf(WeightInMaskChar) - index + 1;
            if (index >= 0)
            {
                weight = Decimal3.ParseInvariant(plu.Substring(index,length));
            }
            return (Decimal3)((decimal)weight * 0.001m);
        }

        /// <summary>
        /// Same for the C span scaled by 0.01, so digits 01250 give 12.50; no C gives 0.
        /// </summary>
        public Decimal2 GetValueFromPlu(string plu)
        {
		    Decimal2 value = (Decimal2)0;
		    int index = Mask.IndexOf(ValueInMaskChar);
            int length = Mask.LastIndexOf(ValueInMaskChar) - index + 1;
            if (index >= 0)
            {
                value = Decimal2.ParseInvariant(plu.Substring(index, length));
            }
            return (Decimal2)((decimal)value * 0.01m);
        }

        public bool HasFeature(string featureToCheck)
        {
            return features.ContainsKey(featureToCheck);
        }

        public PluFeature GetFeature(string featureName)
        {
            return (PluFeature)features[featureName];
        }

		private static PluType FromMaskedChar(char code)
		{
		    switch( code )
			{
				case 'C':
					return PluType.ValuePluType;
				case 'W':
					return PluType.WeightPluType;
				case 'G':
					return PluType.GeneratedPluType;
				default:
					return PluType.NormalPluType;	
			}
		}
	}
}
