/*
 * Immutable result of a weight check: whether it passed, plus the most frequent weight, both fixed
 * at construction.
 */
namespace SelfCheckout.SecurityScale.Interfaces
{
    public class IsWeightAcceptableResult
    {
        public IsWeightAcceptableResult(bool isAcceptable, int mostFrequentWeight)
        {
            IsAcceptable = isAcceptable;
            MostFrequentWeight = mostFrequentWeight;
        }

        public bool IsAcceptable { get; }
        public int MostFrequentWeight { get; }
    }
}
