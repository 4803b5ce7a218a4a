using System;
using System.IO;
using System.Linq;
using System.Threading;
using cyravik.Contract.Dto;
using cyravik.Contract.Operations.AuthenticationModule;
using cyravik.Contract.Operations.ImportAdmin;
using cyravik.Contract.Operations.ObjectFunctions;
using cyravik.Contract.Operations.OperationPlugin;
using dms.net.ivoris.Common.Helper;
using dms.net.ivoris.Common.Settings;
using Xunit;

namespace dms.net.ivoris.ServiceExtension.Tests
{
    public class InitTests : PluginTest
    {
        /// <summary>
        /// Folder/Transfer holds the per-system transfer folders and the connections file the
        /// plug-in writes.
        /// </summary>
        private string Cfg { get { return Path.Combine(Folder, "Transfer", "DmsnetApiConnections.cfg"); } }

        private dtoBatchimportusers ImportUser(int system)
        {
            // SingleOrDefault gives null for a system with no import user, which shows that system
            // 3 got none.
            return Api<ImportAdmin_GetImportUsersResponse>(new ImportAdmin_GetImportUsers(), system).UserList.SingleOrDefault();
        }

        private dtoOperationpluginconfiguration[] OperationPluginConfigs(int system)
        {
            return Api<Admin_GetOperationPluginConfigurationsResponse>(new Admin_GetOperationPluginConfigurations { RegisteredSystem = system }, 1).ResultList.ToArray();
        }

        [Fact]
        public void Init_ConfiguresEachSystemThatIsConfiguredAndRegistered()
        {
            // System 1 imports globally, system 4 is not registered on the server, and system 3 is
            // registered but not configured, so only systems 1 and 2 are set up.
            SaveSettings(System(1, Transfer("A"), true), System(2, Transfer("B")), System(4, Transfer("D")));
            Start(1, 2, 3);

            // Global import shows as import user type 1, a normal system as type 0.
            Assert.Equal(1, ImportUser(1).Batchimportusertype);
            Assert.Equal("dms.net.ivoris", ImportUser(2).Username);
            Assert.Equal(0, ImportUser(2).Batchimportusertype);
            Assert.Null(ImportUser(3));

            var modules = Api<Admin_GetAuthenticationModulesResponse>(new Admin_GetAuthenticationModules(), 1).ResultList;
            Assert.Equal(new[] { 1, 2 }, modules.Select(m => m.Systemreference).OrderBy(s => s));
            Assert.All(modules, m => Assert.Equal("IVORIS_API", m.Authenticationmodulename));
            var user = UserProperties(2);
            Assert.Equal("IVORIS_API_USER", Users(2).Single().Name);
            Assert.True(user.Single(p => p.FieldName == "AllowLogin").FieldValueBool);
            Assert.Equal(modules.Single(m => m.Systemreference == 2).Configurationid, user.Single(p => p.FieldName == "AuthenticationConfigurationId").FieldValueNumeric);
            // Field -201 must hold 200, which is 100 times the id, the admin group Start gives
            // system 2.
            Assert.Equal(200, user.Single(p => p.FieldId == -201).FieldValueNumeric);
            Assert.Empty(Users(3));

            var connections = new DmsNetApiConnectionsHelper(Path.GetDirectoryName(Cfg)).ReadConfiguration();
            Assert.Equal(new[] { 1, 2 }, connections.RegisteredSystems.Select(s => s.DmsId));
            // The key in the connections file is the API user's field 1, and each system gets its
            // own key.
            Assert.Equal(UserProperties(1).Single(p => p.FieldId == 1).FieldValueString, connections.RegisteredSystems[0].ApiKey);
            Assert.Equal(user.Single(p => p.FieldId == 1).FieldValueString, connections.RegisteredSystems[1].ApiKey);
            Assert.NotEqual(connections.RegisteredSystems[0].ApiKey, connections.RegisteredSystems[1].ApiKey);

            Assert.Single(OperationPluginConfigs(1));
            Assert.Equal("dms.net.ivoris.OperationPlugin", OperationPluginConfigs(2).Single().Operationpluginclass);
            Assert.Empty(OperationPluginConfigs(3));
        }

        [Fact]
        public void NextRun_UpdatesImportUser_KeepsModuleUserAndKey_AddsNoConfiguration_LeavesCfgAlone()
        {
            SaveSettings(System(1, Transfer("A"), true));
            Start(1);
            var importUser = ImportUser(1);
            // The type is set to 0 behind the plug-in's back, so the next load must restore it to
            // 1.
            importUser.Batchimportusertype = 0;
            Api<ImportAdmin_SetImportUserResponse>(new ImportAdmin_SetImportUser { ImportUser = importUser }, 1);
            var modules = Api<Admin_GetAuthenticationModulesResponse>(new Admin_GetAuthenticationModules(), 1).ResultList;
            var user = UserProperties(1);
            // An old write time on the connections file makes any rewrite by the next load show.
            File.SetLastWriteTime(Cfg, new DateTime(2020, 1, 1));

            LoadPlugin();

            Assert.Equal(1, ImportUser(1).Batchimportusertype);
            Assert.Equal(modules.Single().Configurationid, Api<Admin_GetAuthenticationModulesResponse>(new Admin_GetAuthenticationModules(), 1).ResultList.Single().Configurationid);
            Assert.Equal(user.Single(p => p.FieldId == 1).FieldValueString, UserProperties(1).Single(p => p.FieldId == 1).FieldValueString);
            Assert.Single(OperationPluginConfigs(1));
            Assert.Equal(new DateTime(2020, 1, 1), File.GetLastWriteTime(Cfg));
        }

        [Fact]
        public void NextRun_SavesApiUserAgainWhenAnAdminChangedIt()
        {
            SaveSettings(System(1, Transfer("A")));
            Start(1);
            var user = UserProperties(1);
            // Disabling login and changing field -102 stand for admin changes the next load must
            // undo.
            user.Single(p => p.FieldName == "AllowLogin").FieldValueBool = false;
            user.Single(p => p.FieldId == -102).FieldValueString = "changed";
            Api<SetObjectPropertiesResponse>(new SetObjectProperties { ObjectPropertyList = user }, 1);

            LoadPlugin();

            user = UserProperties(1);
            Assert.True(user.Single(p => p.FieldName == "AllowLogin").FieldValueBool);
            Assert.StartsWith("Technischer Benutzer", user.Single(p => p.FieldId == -102).FieldValueString);
            // The repair saves the existing user again rather than adding a second one.
            Assert.Single(Users(1));
        }

        [Fact]
        public void ChangedSettingsFile_IsAppliedThroughConfigurationChanged()
        {
            SaveSettings(System(1, Transfer("A")));
            Start(1, 2);
            // System 2 is registered but not yet configured, so it starts without a configuration.
            Assert.Empty(OperationPluginConfigs(2));

            // The rewritten settings add system 2 and must take effect without another LoadPlugin.
            SaveSettings(System(1, Transfer("A")), System(2, Transfer("B")));

            // The plug-in applies the change on the watcher's thread; the file may be half written while it is polled.
            Func<int> written = () => { try { return new DmsNetApiConnectionsHelper(Path.GetDirectoryName(Cfg)).ReadConfiguration().RegisteredSystems.Count; } catch (Exception) { return 0; } };
            // Polls up to 100 times every 100 ms, about 10 seconds, until both the server
            // configuration and the connections file show system 2.
            for (int i = 0; i < 100 && (OperationPluginConfigs(2).Length == 0 || written() < 2); i++) Thread.Sleep(100);
            Assert.NotEmpty(OperationPluginConfigs(2));
            Assert.Equal("dms.net.ivoris", ImportUser(2).Username);
            Assert.Equal(new[] { 1, 2 }, new DmsNetApiConnectionsHelper(Path.GetDirectoryName(Cfg)).ReadConfiguration().RegisteredSystems.Select(s => s.DmsId));
        }
    }
}
