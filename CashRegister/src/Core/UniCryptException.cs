/*
 * Exception for failed calls to the crypto library, carrying the library's numeric result code.
 */
using System;

namespace CashRegister.Core
{
    internal class UniCryptException : Exception
    {
        public int Code { get; set; }

        public UniCryptException(int code) : base("Помилка виклику криптобіліотеки: " + code.ToString())
        {
            Code = code;
        }

        public static void ThrowIfError(int code)
        {
            // Zero means success. Any other code, for example 5, throws with that code kept in
            // Code and in the message.
            if (code != 0)
            {
                throw new UniCryptException(code);
            }
        }
    }
}
