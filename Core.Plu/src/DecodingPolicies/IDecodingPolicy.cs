/*
 * Common view over the decoding policies the facade returns, so callers read type, database key,
 * value, weight and GS1 data the same way whichever policy applies.
 */
using Core.Plu.DecodingPolicies;
using Core.Plu.GS1;
using Core.Types;
using System;

namespace Core.Plu.DecodingPolicies
{
    internal interface IDecodingPolicy
    {
        bool HasType { get; }
        PluType Type { get; }
        [NotNull]
        string DbPlu { get; }
        [NotNull]
        string FullPlu { get; }
        [NotNull]
        string OriginalPlu { get; }
        bool HasValue { get; }
        bool HasWeight { get; }
        bool IsValid { get; }
        /// <summary>
        /// Gs1PluDecodingPolicy returns its context; the masked and unknown policies throw
        /// InvalidOperationException.
        /// </summary>
        [NotNull]
        CodeContext Gs1Data { get; }
        [Pure]
        [ContractAnnotation("=>true,feature:notnull; =>false, feature:null")]
        bool TryGetFeature(string name, out PluFeature feature);
        Decimal2 GetValue();
        Decimal3 GetWeight();
    }
}
