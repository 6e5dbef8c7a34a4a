/*
 * Reads barcode mask configurations from XML and checks how codes are decoded. A mask is made of a
 * prefix, article digits (N), weight (W) or price (C) digits and a check digit (K); it extracts a
 * value and, through its extended db mask, the article code with those digits zeroed. The
 * configuration reaches the decoder either straight from the reader or as a SavePluConfig command
 * inside an import transfer.
 */
using System;
using System.IO;
using System.Text;
using Core.Import;
using Core.Plu;
using Core.Plu.Import;
using Xunit;

namespace Core.Data.Tests
{
    public class PluTests
    {
        /// <summary>
        /// The two priorities are format slots filled by Read, so a test can give the two
        /// definitions of mask w distinct or equal priorities.
        /// </summary>
        const string Config = @"<SavePluConfig>
  <Masks>
    <Mask><Id>w</Id><Value>28NNNNNWWWWWK</Value></Mask>
    <Mask><Id>wdb</Id><Value>28NNNNN00000K</Value></Mask>
  </Masks>
  <MaskDefinitions>
    <Mask><MaskId>w</MaskId><Priority>{0}</Priority>
      <Features><Feature><Name>type</Name><Value>W</Value></Feature></Features>
      <ExtendMasks><Mask><Type>db</Type><Id>wdb</Id></Mask></ExtendMasks>
    </Mask>
    <Mask><MaskId>w</MaskId><Priority>{1}</Priority></Mask>
  </MaskDefinitions>
</SavePluConfig>";

        static PluConfiguration Read(int priority1, int priority2)
        {
            var xml = string.Format(Config, priority1, priority2);
            return new PluConfigurationReader().ReadConfigFromFile(new MemoryStream(Encoding.UTF8.GetBytes(xml)), false);
        }

        [Fact]
        public void MaskReadFromXmlChecksTheEanCheckDigit()
        {
            // The EAN-13 check digit of 281234501234 comes from alternating weights 1 and 3, which
            // give a sum of 75. The digit is (10 - 75 % 10) % 10 = 5, which is why the code ending
            // in 5 passes and the one ending in 6 fails.
            PluMask mask = Read(1, 2).FindMaskForPlu("2812345012345");

            Assert.Equal(PluType.WeightPluType, mask.Type);
            Assert.True(mask.IsCheckDigitCorrect("2812345012345"));
            Assert.False(mask.IsCheckDigitCorrect("2812345012346"));
        }

        [Fact]
        public void ConfigurationSentInATransferIsSavedAndDecodesScannedCodes()
        {
            string path = Path.GetTempFileName();
            // The handler creator is registered under the element name SavePluConfig. When the
            // transfer's command of that name is parsed, it is handed to the handler that writes
            // to the temporary file.
            CommandHandlersFactory.Instance.RegisterCommandHandlerCreator("SavePluConfig", new SavePluConfigToFileHandlerCreator(path));
            string transfer = "<transfer><body><commands>" + string.Format(Config, 1, 2) + "</commands></body></transfer>";

            new ImportParser(new Core.Tools.LoggersComposite()).ParseStream(new MemoryStream(Encoding.UTF8.GetBytes(transfer)), new TransferRootHandler());

            var plu = new global::Core.Plu.Plu("2812345012345");
            // The five W digits 01234 of 2812345012345 give 1.234. The db mask keeps 28 and 12345,
            // zeroes the weight and recomputes the check digit as 7.
            Assert.Equal(1.234m, (decimal)plu.GetWeight());
            Assert.Equal("2812345000007", plu.DBPlu);
            Assert.Contains("<Value>28NNNNNWWWWWK</Value>", File.ReadAllText(path));
            File.Delete(path);
        }

        [Fact]
        public void PriceEmbeddedCodeGivesItsValueAndItsArticlesCode()
        {
            const string prices = @"<SavePluConfig><Masks><Mask><Id>c</Id><Value>29NNNNNCCCCCK</Value></Mask><Mask><Id>cdb</Id><Value>29NNNNN00000K</Value></Mask></Masks>
  <MaskDefinitions><Mask><MaskId>c</MaskId><Priority>1</Priority><Features><Feature><Name>type</Name><Value>C</Value></Feature></Features>
    <ExtendMasks><Mask><Type>db</Type><Id>cdb</Id></Mask></ExtendMasks></Mask></MaskDefinitions></SavePluConfig>";
            new PluConfigurationReader().ReadConfigFromFile(new MemoryStream(Encoding.UTF8.GetBytes(prices)), true);

            // In 2912345019990 the C digits 01999 give 19.99, and the db code 2912345000004 zeroes
            // them with check digit 4. The configuration was read with true as its second
            // argument, and this new Plu uses it.
            var plu = new global::Core.Plu.Plu("2912345019990");
            Assert.True(plu.HasValue);
            Assert.Equal(19.99m, (decimal)plu.GetValue());
            Assert.Equal("2912345000004", plu.DBPlu);
        }

        [Fact]
        public void MasksWithTheSamePriorityAreRejected()
        {
            Assert.ThrowsAny<Exception>(() => Read(1, 1));
        }

        [Fact]
        public void Gs1CodeIsParsedByApplicationIdentifiers()
        {
            // Reading by GS1-128 application identifiers: 01 takes a 14-digit GTIN, and 3103 a
            // six-digit net weight with three decimals, so 000750 gives 0.750. 17 takes a YYMMDD
            // expiry date, and 10 the variable-length batch ABC123 at the end.
            var plu = new global::Core.Plu.Plu("010950110153000331030007501726123110ABC123", BarCodeSymbology.Gs1_128);

            Assert.Equal(PluType.Gs1PluType, plu.Type);
            Assert.Equal("09501101530003", plu.Gs1Data.Gtin);
            Assert.Equal(0.750m, plu.Gs1Data.NetWeight);
            Assert.Equal(new DateTime(2026, 12, 31), plu.Gs1Data.ExpiryDate.DateTime);
            Assert.Equal("ABC123", plu.Gs1Data.BatchNumber);
        }
    }
}
