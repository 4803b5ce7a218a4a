using System;
using dms.net.ivoris.Common.Helper;
using Xunit;

namespace dms.net.ivoris.Common.Tests
{
    public class HelperTests
    {
        [Fact]
        public void SymmetricCryptoHelper_RoundTripsAllThreeKinds()
        {
            // The non-ASCII letters check that the text encoding survives the round trip.
            string plain = "<CKSettings>Zahnärztin Müller</CKSettings>";

            string ivoris = SymmetricCryptoHelper.EncryptIvorisSettings(plain);
            string autoProfiler = SymmetricCryptoHelper.EncryptAutoProfilerCfg(plain);
            string api1 = SymmetricCryptoHelper.EncryptDmsNetApiConfiguration(plain);
            string api2 = SymmetricCryptoHelper.EncryptDmsNetApiConfiguration(plain);

            Assert.DoesNotContain("Müller", ivoris);
            Assert.NotEqual(ivoris, autoProfiler);
            Assert.NotEqual(api1, api2);
            Assert.Equal(plain, SymmetricCryptoHelper.DecryptIvorisSettings(ivoris));
            Assert.Equal(plain, SymmetricCryptoHelper.DecryptAutoProfilerCfg(autoProfiler));
            Assert.Equal(plain, SymmetricCryptoHelper.DecryptDmsNetApiConfiguration(api1));
            Assert.Equal(plain, SymmetricCryptoHelper.DecryptDmsNetApiConfiguration(api2));
        }

        [Fact]
        public void ReplaceLocalhostWithMachineName_ReplacesLocalhostAndLoopbackOnly()
        {
            Uri expected = new Uri("https://" + Environment.MachineName + ":8443/server/services");
            Assert.Equal(expected, new Uri(clsHelper.ReplaceLocalhostWithMachineName("https://localhost:8443/server/services")));
            Assert.Equal(expected, new Uri(clsHelper.ReplaceLocalhostWithMachineName("https://127.0.0.1:8443/server/services")));
            Assert.Equal("https://dms.example/server/services", clsHelper.ReplaceLocalhostWithMachineName("https://dms.example/server/services"));
            Assert.Null(clsHelper.ReplaceLocalhostWithMachineName("not a url"));
        }
    }
}
