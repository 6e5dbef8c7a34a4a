/*
 * Round-trips a payload through the decoder's own cipher: semicolon-separated text is encrypted
 * and the ciphertext bytes are written as a decimal integer. GetData then returns the fields at
 * zero-based positions three and four.
 */
using System;
using System.Numerics;
using System.Text;
using Core;
using DORLARIA;
using Xunit;

namespace Core.Data.Tests
{
    public class QrDecoderTests
    {
        [Fact]
        public void PayloadMadeWithTheDecodersOwnCipherGivesFieldsThreeAndFour()
        {
            byte[] plain = Encoding.UTF8.GetBytes("V1;SHOP7;2026-12-18;4711;19.99");
            byte[] encrypted = CipherHelper.CreateCipher().CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);

            Assert.Equal("4711;19.99", new QRcodeDecodeClass().GetData(new BigInteger(encrypted).ToString()));
        }

        [Fact]
        public void EmptyOrMissingPayloadIsRefused()
        {
            // Assert.Throws needs the exact type, so both empty and null input must raise a plain
            // Exception.
            Assert.Throws<Exception>(() => new QRcodeDecodeClass().GetData(""));
            Assert.Throws<Exception>(() => new QRcodeDecodeClass().GetData(null));
        }
    }
}
