/*
 * Decodes a PLU through a PluMask found in the PLU configuration. Type, database key, full code,
 * value, weight, features and check-digit validity all come from the mask, while the scanned
 * string is kept unchanged as OriginalPlu.
 */
using System;
using Core.Plu.DecodingPolicies;
using Core.Plu.GS1;
using Core.Types;

namespace Core.Plu.DecodingPolicies
{
    internal class MaskedPluDecodingPolicy :IDecodingPolicy
    {
        private readonly string plu;
        private readonly PluMask mask;

        internal MaskedPluDecodingPolicy([NotNull] PluMask mask, [NotNull] string plu)
        {
            this.mask = mask;
            this.plu = plu;
        }

        public bool HasType
        {
            get { return mask.HasType; }
        }

        public PluType Type
        {
            get { return mask.Type; }
        }

        public string DbPlu
        {
            get { return mask.GetDBPlu(plu); }
        }

        public string FullPlu
        {
            get { return mask.GetFullPlu(plu); }
        }

        public string OriginalPlu
        {
            get { return plu; }
        }

        /// <summary>
        /// Masked codes carry no GS1 data, so reading this always throws InvalidOperationException.
        /// </summary>
        public CodeContext Gs1Data { get { throw new InvalidOperationException();} }


        /// <summary>
        /// Returns the mask's feature of that name; the out value is null whenever the result is
        /// false.
        /// </summary>
        public bool TryGetFeature(string name, out PluFeature feature)
        {
            if (mask.HasFeature(name))
            {
                feature =  mask.GetFeature(name);
                return true;
            }

            feature = null;
            return false;
        }

        public bool HasValue
        {
            get { return mask.HasValue; }
        }

        public bool HasWeight
        {
            get { return mask.HasWeight; }
        }

        /// <exception cref="Exception">Thrown when plu has no value</exception>
        public Decimal2 GetValue()
        {
            // Guards on the mask's HasValue, so a mask without a value field fails with the
            // resource message Core.Plu.PluHasNoValue instead of reaching GetValueFromPlu.
            if (!HasValue)
                throw new Exception(Resources.EnglishResources.GetString("Core.Plu.PluHasNoValue"));
            return mask.GetValueFromPlu(plu);
        }

        /// <exception cref="Exception">
        /// Thrown when plu has no weight
        /// </exception>
        public Decimal3 GetWeight()
        {
            if (!HasWeight)
                throw new Exception(Resources.EnglishResources.GetString("Core.Plu.PluHasNoWeight"));
            return mask.GetWeightFromPlu(plu);
        }

        public bool IsValid
        {
            // Validity means the mask's check-digit test passes on the scanned string.
            get { return mask.IsCheckDigitCorrect(plu); }
        }

        /// <summary>
        /// Equality is tested against a Plu object by FullPlu, so any other type, including another
        /// policy, compares unequal. GetHashCode hashes the same FullPlu.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (!(obj is Plu)) return false;

            return FullPlu == ((Plu)obj).FullPlu;
        }

        public override int GetHashCode()
        {
            return FullPlu.GetHashCode();
        }
    }
}
