/*
 * Hash helpers for the code verifier and the expression string tools: hash functions chosen by
 * name, a decimal digest of the first four hash bytes, and the EAN check digit.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;

namespace Core.Tools.Cryptography
{
    public static class HashHelper
    {
        public enum HashFunction
        {
            MD5,
            SHA1,
            SHA256,
            SHA384,
            SHA512
        }

        /// <summary>
        /// Matches the name of a HashFunction, ignoring case.
        /// </summary>
        public static bool TryParseHashFunction(string name, out HashFunction hashFunction)
        {
            return Enum.TryParse(name, true, out hashFunction) && Enum.IsDefined(typeof(HashFunction), hashFunction);
        }

        public static byte[] ComputeHash(HashFunction hashFunction, byte[] data)
        {
            using (var algorithm = Create(hashFunction))
            {
                return algorithm.ComputeHash(data);
            }
        }

        /// <summary>
        /// Reads the first four bytes as a big-endian unsigned number and keeps its last
        /// <paramref name="digits"/> decimal digits, zero-padded.
        /// </summary>
        public static string ToDecimalStringFromFirst4Bytes(byte[] hash, int digits)
        {
            var value = ((uint)hash[0] << 24) | ((uint)hash[1] << 16) | ((uint)hash[2] << 8) | hash[3];
            var text = value.ToString(CultureInfo.InvariantCulture).PadLeft(digits, '0');
            return text.Substring(text.Length - digits);
        }

        /// <summary>
        /// The EAN check digit of ASCII digits: weights 3 and 1 alternate from the rightmost digit.
        /// </summary>
        public static int GetEanControlDigit(byte[] ascii)
        {
            var sum = 0;
            for (int i = ascii.Length - 1, weight = 3; i >= 0; i--, weight = 4 - weight)
            {
                sum += (ascii[i] - '0') * weight;
            }
            return (10 - sum % 10) % 10;
        }

        private static HashAlgorithm Create(HashFunction hashFunction)
        {
            switch (hashFunction)
            {
                case HashFunction.MD5: return MD5.Create();
                case HashFunction.SHA1: return SHA1.Create();
                case HashFunction.SHA256: return SHA256.Create();
                case HashFunction.SHA384: return SHA384.Create();
                default: return SHA512.Create();
            }
        }
    }
}
