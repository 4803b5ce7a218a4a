using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using cyravik.Contract.Common;
using cyravik.Contract.Dto;
using cyravik.Contract.Operations.ObjectFunctions;
using cyravik.Contract.Operations.UserManagement;
using cyravik.Contract.Plugins.ServiceExtensionPlugin;
using dms.net.ivoris.Common.Helper;
using dms.net.ivoris.Common.Settings;
using Xunit;

// SettingsHelper keeps the settings file path in a static field, and all tests share one settings file.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace dms.net.ivoris.ServiceExtension.Tests
{
    /// <summary>
    /// Base of the test classes. Init reads its settings two folders above the plug-in assembly, and an assembly loads
    /// once a process, so one temporary tree serves the whole run:
    /// Root/dms.net.ServiceExtension/ivoris/dms.net.ivoris.ServiceExtension.dll reads
    /// Root/dms.net.AutoProfiler/Dispatchers/dms.net.ivoris.settings.xml. Each test gets its own transfer folders
    /// and its own server stand-in, which the plug-in is loaded into as the server's start does.
    /// </summary>
    public abstract class PluginTest : IDisposable
    {
        private static readonly string Root = Path.Combine(Path.GetTempPath(), "ivoris.ServiceExtension.Tests." + Guid.NewGuid().ToString("N"));
        private static readonly string PluginFolder = Path.Combine(Root, "dms.net.ServiceExtension", "ivoris");
        protected static readonly string SettingsFile = Path.Combine(Root, "dms.net.AutoProfiler", "Dispatchers", "dms.net.ivoris.settings.xml");

        protected readonly string Folder = Directory.CreateDirectory(Path.Combine(Root, Guid.NewGuid().ToString("N"))).FullName;
        protected DmsNetServer.DmsNetServer Server;
        protected IServiceExtensionPlugin Plugin;

        static PluginTest()
        {
            Directory.CreateDirectory(PluginFolder);
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            string plugin = Path.Combine(PluginFolder, "dms.net.ivoris.ServiceExtension.dll");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dms.net.ivoris.ServiceExtension.dll"), plugin);
            // Loaded from the tree before any test names its types, so that they resolve to this copy.
            Assembly.LoadFrom(plugin);
            AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { Directory.Delete(Root, true); } catch (IOException) { } };
        }

        protected string Transfer(string name)
        {
            return Directory.CreateDirectory(Path.Combine(Folder, "Transfer", name)).FullName;
        }

        protected static CKSystemSettings System(int id, string transferPath, bool globalImport = false)
        {
            return new CKSystemSettings { DmsnetSystemId = id, IvorisSystemId = 10 + id, SystemName = "Praxis " + id, TransferPath = transferPath, GlobalImport = globalImport };
        }

        protected static void SaveSettings(params CKSystemSettings[] systems)
        {
            // The plug-ins of earlier tests still watch the file and may be reading it just now.
            for (int i = 0; ; i++)
            {
                try { new SettingsHelper(SettingsFile).SaveSettings(new CKSettings { SystemSettings = systems.ToList() }); return; }
                catch (IOException) when (i < 20) { global::System.Threading.Thread.Sleep(100); }
            }
        }

        /// <summary>Starts a server with the given registered systems (admin group 100 times the id) and loads the plug-in.</summary>
        protected void Start(params int[] registeredSystems)
        {
            Server = new DmsNetServer.DmsNetServer(registeredSystems.Select(id => new dtoRegisteredsystems { Systemreferenceid = id, Systemname = "System " + id, Admingroup = 100 * id }));
            Plugin = LoadPlugin();
        }

        protected IServiceExtensionPlugin LoadPlugin()
        {
            IServiceExtensionPlugin plugin = DmsNetServer.DmsNetServer.LoadPlugins(PluginFolder).Single();
            Server.Load(plugin);
            return plugin;
        }

        protected T Api<T>(object request, int system)
        {
            return (T)Server.RunApiMethod<T>(request, system);
        }

        protected IList<dtoObjectsBase> Users(int system)
        {
            return Api<GetUsersAndGroupsListResponse>(new GetUsersAndGroupsList { FilterBySystemReferenceId = system, IncludeUsers = true }, system).ResultList;
        }

        protected IList<dvObjectProperty> UserProperties(int system)
        {
            return Api<GetObjectPropertiesResponse>(new GetObjectProperties { ObjectId = Users(system).Single().Objectid, Purpose = GetObjectProperties.RequestPurpose.Edit }, system).ObjectPropertyList;
        }

        public void Dispose()
        {
            if (Server != null) Server.Unload(Plugin);
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }
}
