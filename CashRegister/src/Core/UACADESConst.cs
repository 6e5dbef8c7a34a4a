/*
 * Holds limits, signing-option flags and verification-result bits for advanced signatures, plus
 * helpers that mask a result word. Result bits form four-bit groups (content signature, content
 * timestamp, signature timestamp), each with ok, unknown, fail and error bits, and VrToCryptError
 * reduces a word to one CryptErrors code.
 */
namespace CashRegister.Core
{

    public struct UACADESConst
    {
        public const int MAX_CADES_CERT = 20;
        public const int MAX_CADES_CRL  = 20;
        public const int MAX_CADES_OCSP = 20;
        public const int MAX_ISSUER_DEPTH = 4;

        public const int MAX_CADES_CRL_REF  = 10;
        public const int MAX_CADES_OCSP_REF = 10;

        /// <summary>
        /// Option flags are distinct powers of two, so several can be ORed into one mask.
        /// </summary>
        public const int wfSigningTime    = 1;
        public const int wfPolicy         = 2;
        public const int wfSPURI          = 4;
        public const int wfSPUserNotice   = 8;
        public const int wfContentTS      = 16;

        public const int vrContentSignatureOk     = 1;
        public const int vrContentSignatureUnknown    = 2;
        public const int vrContentSignatureFail   = 4;
        public const int vrContentSignatureError  = 8;
        public const int vrContentTSOk        = 16;
        public const int vrContentTSUnknown       = 32;
        public const int vrContentTSFail      = 64;
        public const int vrContentTSError     = 128;
        public const int vrSignatureTSOk      = 256;
        public const int vrSignatureTSUnknown = 512;
        public const int vrSignatureTSFail    = 1024;
        public const int vrSignatureTSError   = 2048;

        /// <summary>
        /// Returns the masked bits, not a bool; nonzero means some content-signature bit is set.
        /// </summary>
        public static int HasContentSignature(int vr)
        {
            return vr & 0xF;
        }

        public static int HasContentTS(int vr)
        {
            return vr & 0xF0;
        }

        public static int HasSignatureTS(int vr)
        {
            return vr & 0xF00;
        }

        /// <summary>
        /// These masks take the same position from every four-bit group, e.g. 0x4444 keeps the fail
        /// bits 4, 64 and 1024.
        /// </summary>
        public static int HasUnknown(int vr)
        {
            return vr & 0x2222;
        }

        public static int HasFail(int vr)
        {
            return vr & 0x4444;
        }

        public static int HasError(int vr)
        {
            return vr & 0x8888;
        }

        /// <summary>
        /// Errors win over failures: vr = 4|128 (content signature fail, content timestamp error)
        /// gives USC_TS_DIFHASH from the error pass. Only ok and unknown bits give CRYPT_OK.
        /// </summary>
        public static CryptErrors VrToCryptError(int vr)
        {
            int bits = HasError(vr);

            if (bits > 0)
            {
                // Within each pass the content signature is tested first, so it decides when
                // several bits are set.
                if ((bits & vrContentSignatureError) != 0)
                    return CryptErrors.CRYPT_BAD_SIGN;
                if ((bits & vrContentTSError) != 0)
                    return CryptErrors.USC_TS_DIFHASH;
                if ((bits & vrSignatureTSError) != 0)
                    return CryptErrors.USC_TS_DIFHASH;
            }

            bits = HasFail(vr);

            if (bits > 0)
            {
                if ((bits & vrContentSignatureFail) != 0)
                    return CryptErrors.CRYPT_BAD_SIGN;
                if ((bits & vrContentTSFail) != 0)
                    return CryptErrors.USC_TS_DIFHASH;
                if ((bits & vrSignatureTSFail) != 0)
                    return CryptErrors.USC_TS_DIFHASH;
            }

            return CryptErrors.CRYPT_OK;
        }

    }
}
