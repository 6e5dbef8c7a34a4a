/*
 * Stands for a PLU that neither GS1 parsing nor any configured mask could decode. It returns the
 * raw string as database, full and original PLU, reports no type, value, weight or features, and
 * is never valid.
 */
using System;
using Core.Plu.DecodingPolicies;
using Core.Plu.GS1;
using Core.Types;

namespace Core.Plu.DecodingPolicies
{
    internal class UnknownPluDecodingPolicy : IDecodingPolicy
    {
        private readonly string plu;
        internal UnknownPluDecodingPolicy(string plu)
        {
            this.plu = plu;
        }

        public bool HasType
        {
            get { return false; }
        }

        public PluType Type
        {
            get { return PluType.UnknownPluType;}
        }

        public string DbPlu
        {
            get { return plu; }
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

        /// <summary>
        /// No GS1 context exists for an unknown code, so this throws InvalidOperationException.
        /// </summary>
        public CodeContext Gs1Data
        {
            get { throw new InvalidOperationException();}
        }

        public bool TryGetFeature(string name, out PluFeature feature)
        {
            feature = null;
            return false;
        }

        /// <summary>
        /// The GS1 policy throws InvalidOperationException here, whereas this throws a plain
        /// Exception with the resource message, as the masked policy does for a missing value.
        /// </summary>
        public Decimal2 GetValue()
        {
            throw new Exception(Resources.EnglishResources.GetString("Core.Plu.PluHasNoValue"));
        }
        public Decimal3 GetWeight()
        {
            throw new Exception(Resources.EnglishResources.GetString("Core.Plu.PluHasNoWeight"));
        }

        public bool IsValid
        {
            get { return false; }
        }

        /// <summary>
        /// Compares FullPlu with a Plu object; a null or non-Plu argument is unequal.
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
