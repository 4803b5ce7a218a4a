/*
 * Tests the barcode upload handling of the Ivoris service extension plugin: which sessions get a
 * barcode route, and where uploaded files land. Each test saves settings and starts systems. It
 * then calls the plugin through the server's upload path or through ProcessUpload directly. The
 * route query also creates the Barcode folder that later uploads move into, and failing cases must
 * throw DmsNetIvorisServiceExtensionException.
 */
using System.IO;
using System.Linq;
using cyravik.Contract.Dto;
using cyravik.Contract.Operations.ImportAdmin;
using cyravik.Contract.Plugins.ServiceExtensionPlugin;
using Xunit;
using static dms.net.ivoris.ServiceExtension.IvorisServiceExtension;

namespace dms.net.ivoris.ServiceExtension.Tests
{
    public class UploadTests : PluginTest
    {
        /// <summary>
        /// Writes a tiny PDF-headed file under the fixed name scan.pdf, so each call recreates the
        /// same source path after an upload has moved it away.
        /// </summary>
        private string Scan()
        {
            string file = Path.Combine(Folder, "scan.pdf");
            File.WriteAllText(file, "%PDF-1.4");
            return file;
        }

        [Fact]
        public void GetUploadRoutesForSession_GivesBarcodeRouteToConfiguredSystemOnly_AndCreatesItsFolder()
        {
            SaveSettings(System(1, Transfer("A")));
            Start(1, 2);

            var route = Plugin.GetUploadRoutesForSession(new dtoUsersessions { Systemreference = 1 }).Single();

            Assert.Equal("Barcode", route.UploadRoute);
            Assert.Equal(route.BarcodeFieldName, route.BarcodeSettings.BarcodeParserList.Single().BarcodeFieldName);
            // Anchoring the pattern makes the whole sample code match, not just part of it.
            Assert.Matches("^" + route.BarcodeSettings.BarcodeParserList.Single().Pattern + "$", "CK12345678");
            Assert.True(Directory.Exists(Path.Combine(Transfer("A"), "Barcode")));
            // System 2 is started but absent from the settings, so its session gets no route.
            Assert.Empty(Plugin.GetUploadRoutesForSession(new dtoUsersessions { Systemreference = 2 }));
        }

        [Fact]
        public void Upload_IsMovedIntoBarcodeFolder_UnderAFreeName()
        {
            SaveSettings(System(1, Transfer("A")));
            Start(1);
            // Called only so that the Barcode folder exists before the uploads.
            Plugin.GetUploadRoutesForSession(new dtoUsersessions { Systemreference = 1 });

            Server.Upload(Plugin, Scan(), 1);
            Server.Upload(Plugin, Scan(), 1);

            // Both uploads share one source name, so the second must become scan(1).pdf rather
            // than overwrite the first.
            Assert.Equal(new[] { "scan(1).pdf", "scan.pdf" }, Directory.GetFiles(Path.Combine(Transfer("A"), "Barcode")).Select(Path.GetFileName).OrderBy(f => f));
        }

        [Fact]
        public void Upload_WithSeveralSystems_GoesToTheGlobalImportOne_WhateverTheSession()
        {
            SaveSettings(System(1, Transfer("A")), System(2, Transfer("B"), true));
            Start(1, 2);
            // Created by hand because no route query runs for system 2.
            Directory.CreateDirectory(Path.Combine(Transfer("B"), "Barcode"));

            // The session names system 1, yet the file is expected in system 2's folder, the one
            // saved with the extra true flag.
            Plugin.ProcessUpload(Scan(), new ServiceExtensionUploadCacheObject { ActiveUserSessionDto = new dtoUsersessions { Systemreference = 1 } });

            Assert.True(File.Exists(Path.Combine(Transfer("B"), "Barcode", "scan.pdf")));
        }

        [Fact]
        public void Upload_WithoutFileFolderOrGlobalImportSystem_Throws()
        {
            var upload = new ServiceExtensionUploadCacheObject { ActiveUserSessionDto = new dtoUsersessions { Systemreference = 1 } };
            // Neither system has that flag, so the upload has no target even though system 1's
            // folder exists.
            SaveSettings(System(1, Transfer("A")), System(2, Transfer("B")));
            Start(1, 2);
            Directory.CreateDirectory(Path.Combine(Transfer("A"), "Barcode"));
            Assert.Throws<DmsNetIvorisServiceExtensionException>(() => Plugin.ProcessUpload(Scan(), upload));

            SaveSettings(System(1, Transfer("A")));
            // A fresh plugin reads the single-system settings just saved.
            var plugin = LoadPlugin();
            Assert.Throws<DmsNetIvorisServiceExtensionException>(() => plugin.ProcessUpload(Path.Combine(Folder, "missing.pdf"), upload));
            Directory.Delete(Path.Combine(Transfer("A"), "Barcode"));
            Assert.Throws<DmsNetIvorisServiceExtensionException>(() => plugin.ProcessUpload(Scan(), upload));
            Assert.True(File.Exists(Scan()));
        }

        [Fact]
        public void WithoutSettingsFile_NothingIsConfigured_NoRouteIsGiven_AndUploadsThrow()
        {
            File.Delete(SettingsFile);
            Start(1);

            Assert.Empty(Api<ImportAdmin_GetImportUsersResponse>(new ImportAdmin_GetImportUsers(), 1).UserList);
            Assert.Empty(Plugin.GetUploadRoutesForSession(new dtoUsersessions { Systemreference = 1 }));
            Assert.Throws<DmsNetIvorisServiceExtensionException>(() => Plugin.ProcessUpload(Scan(), new ServiceExtensionUploadCacheObject { ActiveUserSessionDto = new dtoUsersessions { Systemreference = 1 } }));
        }
    }
}
