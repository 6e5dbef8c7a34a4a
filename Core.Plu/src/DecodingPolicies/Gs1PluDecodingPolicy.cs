/*
 * Exposes a PLU parsed as a GS1 element string. It wraps the parser's CodeContext and the string
 * that was parsed, which already carries any 01 prefix the facade added to a bare 14-digit code.
 * It reports no value, weight or features.
 */
using System;
using Core.Plu.DecodingPolicies;
using Core.Plu.GS1;
using Core.Types;

namespace Core.Plu.DecodingPolicies
{
    internal class Gs1PluDecodingPolicy : IDecodingPolicy
    {
        private readonly CodeContext context;
        private readonly string plu;

        internal Gs1PluDecodingPolicy([NotNull] CodeContext context, [NotNull] string plu)
        {
            this.context = context;
            this.plu = plu;
        }

        public bool HasType
        {
            get { return true; }
        }

        public PluType Type
        {
            get { return PluType.Gs1PluType; }
        }

        public string DbPlu
        {
            // The GTIN extracted by parsing, or the whole parsed string when the context holds
            // none.
            get { return context.Gtin ?? plu; }
        }

        public string FullPlu
        {
            get { return plu; }
        }

        public string OriginalPlu
        {
            get { return plu; }
        }

        public bool HasValue
        {
            get { return false; }
        }

        public bool HasWeight
        {
            get { return false; }
        }

        public bool IsValid
        {
            // Valid when the GTIN passed the for-sale check, or when the parse and the configured
            // validators succeeded.
            get { return context.IsForSale || context.IsGs1Compilant; }
        }

        public bool TryGetFeature(string name, out PluFeature feature)
        {
            feature = null;
            return false;
        }

        public Decimal2 GetValue()
        {
            throw new InvalidOperationException();
        }

        public Decimal3 GetWeight()
        {
            throw new InvalidOperationException();
        }

        public CodeContext Gs1Data
        {
            get { return context; }
        }
    }
}
