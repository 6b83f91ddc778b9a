/*
 * Tests the registry-backed setting helpers and the login and logout path through the in-memory
 * SDK environment.
 */
using System;
using Microsoft.Win32;
using TelleNia;
using Xunit;

namespace Tests
{
    public class TelleNiaTests
    {
        [Fact]
        public void SettingsSaveLoadAndWriteBackDefaults()
        {
            string saved = "test-saved-" + Guid.NewGuid(), missing = "test-missing-" + Guid.NewGuid(), absent = "test-absent-" + Guid.NewGuid();
            try
            {
                Util.SaveSetting(saved, 9000);
                Assert.Equal(9000, Util.LoadSetting(saved, 1));

                // LoadSetting on a missing value returns the default and writes it back, which is
                // why TryLoadSetting then succeeds.
                Assert.Equal("dflt", Util.LoadSetting(missing, "dflt"));
                Assert.True(Util.TryLoadSetting(missing, out string written));
                Assert.Equal("dflt", written);

                // TryLoadSetting writes nothing: it returns false and leaves the out value at 0.
                Assert.False(Util.TryLoadSetting(absent, out int none));
                Assert.Equal(0, none);
            }
            finally
            {
                // Only values that were written are removed; passing false keeps DeleteValue from
                // throwing when one is gone.
                using (var key = Registry.LocalMachine.CreateSubKey("SOFTWARE\\AllaTro"))
                {
                    key.DeleteValue(saved, false);
                    key.DeleteValue(missing, false);
                }
            }
        }

        [Fact]
        public void LoginAddsHostWithSchemeAndLogoutForgetsIt()
        {
            var uri = new Uri("https://vms-test-host/");
            // A bare host name is registered under https, so the SDK login on that URI succeeds.
            MilestoneUtil.Login("vms-test-host", "user", "secret");
            VideoOS.Platform.SDK.Environment.Login(uri, false);

            MilestoneUtil.Logout();
            Assert.Throws<InvalidOperationException>(() => VideoOS.Platform.SDK.Environment.Login(uri, false));
        }
    }
}
