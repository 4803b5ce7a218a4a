// Stand-in for the dms.net server (stubs/DmsNetServer): its start does the host's part for the plug-ins in a folder.
using System;
using System.Collections.Generic;
using System.Linq;
using cyravik.Contract.Dto;
using dms.net.ivoris.Common.Helper;
using dms.net.ivoris.Common.Settings;

namespace DmsNetServer
{
    public static class Program
    {
        private const string USAGE = "Usage: DmsNetServer <pluginFolder> <sessionSystem> <uploadFile> <systemId>:<name>:<adminGroup>...\n"
            + "       DmsNetServer --write-settings <settingsFile> <dmsnetSystemId>=<transferPath>...   (the first system is the GlobalImport one)";

        public static int Main(string[] args)
        {
            if (args.Length >= 3 && args[0] == "--write-settings")
            {
                var settings = new CKSettings { SystemSettings = new List<CKSystemSettings>() };
                foreach (string system in args.Skip(2))
                {
                    string[] parts = system.Split(new[] { '=' }, 2);
                    int id = int.Parse(parts[0]);
                    settings.SystemSettings.Add(new CKSystemSettings { DmsnetSystemId = id, IvorisSystemId = id, SystemName = "System " + id, TransferPath = parts[1], GlobalImport = settings.SystemSettings.Count == 0 });
                }
                new SettingsHelper(args[1]).SaveSettings(settings);
                return 0;
            }
            if (args.Length < 4)
            {
                Console.Error.WriteLine(USAGE);
                return 2;
            }
            var server = new DmsNetServer(args.Skip(3).Select(s => s.Split(':')).Select(s => new dtoRegisteredsystems { Systemreferenceid = int.Parse(s[0]), Systemname = s[1], Admingroup = int.Parse(s[2]) }));
            int sessionSystem = int.Parse(args[1]);
            foreach (var plugin in DmsNetServer.LoadPlugins(args[0]))
            {
                server.Load(plugin);
                var routes = plugin.GetUploadRoutesForSession(new dtoUsersessions { Systemreference = sessionSystem });
                Console.WriteLine("Upload routes for system {0}: {1}", sessionSystem, string.Join(", ", routes.Select(r => r.ServiceExtensionName + "/" + r.UploadRoute)));
                if (routes.Count > 0)
                {
                    try
                    {
                        server.Upload(plugin, args[2], sessionSystem);
                        Console.WriteLine("Upload {0} processed.", args[2]);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Upload {0} failed: {1}", args[2], ex.Message);
                    }
                }
                server.Unload(plugin);
            }
            return 0;
        }
    }
}
