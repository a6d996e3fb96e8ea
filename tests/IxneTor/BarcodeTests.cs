using System;
using System.Drawing;
using IxneTor;
using IxneTor.Barcodes;
using Xunit;

namespace Tests.IxneTor
{
    public class BarcodeTests
    {
        private static string Encode(TYPE type, string data)
        {
            Barcode barcode = new Barcode();
            using (Image img = barcode.Encode(type, data, Color.Black, Color.White, 1024, 512))
            {
                Assert.Equal(1024, img.Width);
            }
            return barcode.Encoded_Value;
        }

        [Fact]
        public void Ean13AddsTheCheckDigitAndRefusesAWrongOne()
        {
            string pattern = Encode(TYPE.EAN13, "590123412345");
            Assert.Equal(95, pattern.Length);
            Assert.StartsWith("101", pattern);
            Assert.Equal("01010", pattern.Substring(45, 5));
            Assert.EndsWith("101", pattern);
            // The check digit 7 is the last right-hand digit: R-code of 7 is 1000100.
            Assert.Equal("1000100", pattern.Substring(85, 7));
            Assert.Equal(pattern, Encode(TYPE.EAN13, "5901234123457"));
            Assert.Throws<ArgumentException>(() => Encode(TYPE.EAN13, "5901234123458"));
        }

        [Fact]
        public void UpcAEan8AndBooklandShareTheEanRules()
        {
            Assert.Equal(Encode(TYPE.EAN13, "0036000291452"), Encode(TYPE.UPCA, "03600029145"));
            string ean8 = Encode(TYPE.EAN8, "9638507");
            Assert.Equal(67, ean8.Length);
            Assert.Equal("1011100", ean8.Substring(57, 7)); // check digit 4
            Assert.Equal(Encode(TYPE.EAN13, "9780306406157"), Encode(TYPE.BOOKLAND, "0-306-40615-2"));
        }

        [Fact]
        public void UpcTwoDigitSupplementTakesParityFromValueModFour()
        {
            // 12 mod 4 = 0: both digits in the L set.
            Assert.Equal("1011" + "0011001" + "01" + "0010011", Encode(TYPE.UPC_SUPPLEMENTAL_2DIGIT, "12"));
        }

        [Fact]
        public void Code128CarriesTheModulo103CheckSymbol()
        {
            // Start C (105) + 1*12 + 2*34 + 3*56 = 353, 353 mod 103 = 44, whose widths are 132131.
            string pattern = Encode(TYPE.CODE128C, "123456");
            Assert.Equal(11 * 5 + 13, pattern.Length);
            Assert.Equal("10001101110", pattern.Substring(44, 11));
            Assert.Equal(pattern, Encode(TYPE.CODE128, "123456"));
            Assert.Throws<ArgumentException>(() => Encode(TYPE.CODE128C, "12345"));
            Assert.Throws<ArgumentException>(() => Encode(TYPE.CODE128A, "abc"));
        }

        [Fact]
        public void Code39ExtendedSpellsLowerCaseWithThePlusShift()
        {
            Assert.Equal(Encode(TYPE.CODE39, "+A"), Encode(TYPE.CODE39Extended, "a"));
            Assert.Equal(Encode(TYPE.CODE39, "ABC"), Encode(TYPE.LOGMARS, "abc"));
            Assert.Throws<ArgumentException>(() => Encode(TYPE.CODE39, "a_b"));
        }

        [Fact]
        public void Itf14AddsTheGtinCheckDigitAndPadsInterleavedPairs()
        {
            Assert.Equal(Encode(TYPE.ITF14, "15400141288763"), Encode(TYPE.ITF14, "1540014128876"));
            Assert.Throws<ArgumentException>(() => Encode(TYPE.ITF14, "15400141288760"));
            Assert.Equal(Encode(TYPE.Interleaved2of5, "0123"), Encode(TYPE.Interleaved2of5, "123"));
        }

        [Fact]
        public void MsiAppendsTheModulo10CheckDigit()
        {
            // 1234: 4*2 + 3 + 2*2 + 1 = 16, check digit 4 (bits 0100).
            string pattern = Encode(TYPE.MSI_Mod10, "1234");
            Assert.Equal(3 + 5 * 12 + 4, pattern.Length);
            Assert.Equal("100110100100", pattern.Substring(3 + 4 * 12, 12));
        }

        [Fact]
        public void PostNetAndPharmacodeFollowTheirNumberRules()
        {
            // 1+2+3+4+5 = 15, so the check digit is 5.
            Assert.Equal("1" + "00011" + "00101" + "00110" + "01001" + "01010" + "01010" + "1", Encode(TYPE.PostNet, "12345"));
            // 4 is even: a wide bar, leaving 1, a narrow bar, read from the end.
            Assert.Equal("100111", Encode(TYPE.PHARMACODE, "4"));
            Assert.Throws<ArgumentException>(() => Encode(TYPE.PHARMACODE, "2"));
        }

        [Fact]
        public void ASymbologyWithoutAnEncoderIsRefused()
        {
            Assert.Throws<NotSupportedException>(() => Encode(TYPE.UPCE, "012345"));
        }
    }

    public class PrintFunctionsManagerTests
    {
        [Fact]
        public void AmountsAreSpeltInIndianAndUsStyles()
        {
            PrintFunctionsManager manager = new PrintFunctionsManager();
            Assert.Equal("One Crore Twenty Three Lakh Forty Five Thousand Six Hundred Seventy Eight", manager.NumberToWords(12345678));
            Assert.Equal("One Million Two Hundred And Thirty Four Thousand Five Hundred And Sixty Seven", manager.NumberToText(1234567, true));
            Assert.Equal("Eleven", manager.NumberToText(11, true));
            Assert.Equal("One Hundred Crore", manager.NumberToWords(1000000000));
        }
    }
}
