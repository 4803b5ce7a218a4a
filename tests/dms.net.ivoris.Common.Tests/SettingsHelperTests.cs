/*
 * Checks the settings helper. Saving writes the file encrypted, so no XML bracket or system name
 * shows, and reading gives back the nested system settings with their mappings. A second save
 * raises ConfigurationChanged. A missing file and a plain XML file both throw
 * SettingsFileNotFoundException. ValidateDefaultMappings merges stored mappings into the embedded
 * defaults by template id: it keeps each default's description, takes the stored Activated flag,
 * drops ids the defaults lack, and leaves the defaults GetDefaultMappings returns next time
 * unchanged.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using dms.net.ivoris.Common.Helper;
using dms.net.ivoris.Common.Settings;
using Xunit;

// SettingsHelper keeps the settings file path in a static field, so tests must not run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dms.net.ivoris.Common.Tests
{
    public class SettingsHelperTests : TempFolder
    {
        /// <summary>
        /// The path is in each test's own folder, so every test starts with no settings file.
        /// </summary>
        private string SettingsFile { get { return Path.Combine(Folder, "dms.net.ivoris.settings.xml"); } }

        [Fact]
        public void SaveSettings_WritesEncryptedFile_ReadSettingsGivesItBack_AndRewriteRaisesChanged()
        {
            SettingsHelper helper = new SettingsHelper(SettingsFile);
            CKSettings settings = new CKSettings { ServerUrl = "https://dms.example/server/services", CKDbName = "Praxis" };
            settings.SystemSettings = new List<CKSystemSettings>
            {
                new CKSystemSettings { DmsnetSystemId = 1, IvorisSystemId = 11, SystemName = "Mandant 1", TransferPath = "C:\\Transfer\\1" },
                new CKSystemSettings { DmsnetSystemId = 2, IvorisSystemId = 12, SystemName = "Mandant 2", CustomMappings = new List<CKImportMapping> { new CKImportMapping { TemplateId = 100, Activated = false } } }
            };
            helper.SaveSettings(settings);

            string fileText = File.ReadAllText(SettingsFile);
            Assert.DoesNotContain("<", fileText);
            Assert.DoesNotContain("Mandant", fileText);

            CKSettings read = helper.ReadSettings();
            Assert.Equal("https://dms.example/server/services", read.ServerUrl);
            Assert.Equal("Praxis", read.CKDbName);
            Assert.Equal(new[] { "Mandant 1", "Mandant 2" }, read.SystemSettings.Select(s => s.SystemName));
            Assert.Equal("C:\\Transfer\\1", read.SystemSettings[0].TransferPath);
            Assert.False(read.SystemSettings[1].CustomMappings.Single().Activated);

            // The event may come after SaveSettings returns, so the test waits up to 10 seconds on
            // a handle.
            using (ManualResetEvent changed = new ManualResetEvent(false))
            {
                // The handler is added only after the first save, so the event seen is the one
                // caused by rewriting the file.
                helper.ConfigurationChanged += (s, e) => changed.Set();
                helper.SaveSettings(read);
                Assert.True(changed.WaitOne(10000));
            }
        }

        [Fact]
        public void ReadSettings_MissingOrUnencryptedFile_ThrowsSettingsFileNotFound()
        {
            SettingsHelper helper = new SettingsHelper(SettingsFile);
            Assert.Throws<SettingsFileNotFoundException>(() => helper.ReadSettings());

            // An unencrypted file counts as not found, the same as no file at all.
            File.WriteAllText(SettingsFile, "<CKSettings />");
            Assert.Throws<SettingsFileNotFoundException>(() => helper.ReadSettings());
        }

        [Fact]
        public void ValidateDefaultMappings_KeepsDefaults_TakesActivated_DropsUnknownIds()
        {
            SettingsHelper helper = new SettingsHelper(SettingsFile);
            List<CKImportMapping> defaults = SettingsHelper.GetDefaultMappings();
            // At least two defaults are needed: one to take the stored false flag and another to
            // show an untouched activated default.
            Assert.True(defaults.Count >= 2);
            int first = defaults[0].TemplateId;

            List<CKImportMapping> stored = new List<CKImportMapping>
            {
                new CKImportMapping { TemplateId = first, Activated = false },
                new CKImportMapping { TemplateId = 9999, Activated = true }
            };
            List<CKImportMapping> result = helper.ValidateDefaultMappings(stored);

            // Ids are compared sorted, so the order of the result is not checked.
            Assert.Equal(defaults.Select(m => m.TemplateId).OrderBy(i => i), result.Select(m => m.TemplateId).OrderBy(i => i));
            Assert.False(result.Single(m => m.TemplateId == first).Activated);
            Assert.All(result.Where(m => m.TemplateId != first), m => Assert.True(m.Activated));
            Assert.Equal(defaults[0].Description, result.Single(m => m.TemplateId == first).Description);
            // the embedded defaults themselves stay unchanged
            Assert.True(SettingsHelper.GetDefaultMappings()[0].Activated);
        }
    }
}
