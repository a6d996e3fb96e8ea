using System;
using License;
using Xunit;

namespace Tests.DorriRio
{
    public class LicenceTests
    {
        [Fact]
        public void LicenceKeyOfThisMachineIsRefused()
        {
            string systemCode = new LicenseGenerator().GetSystemCode();
            Assert.False(string.IsNullOrEmpty(systemCode));
            Assert.Throws<UnauthorizedAccessException>(() => new TripleDESCryptorHelper().Encrypt(systemCode, true));
        }
    }
}
