// Stand-in for the dms.net server (stubs/DmsNetServer): an in-memory store that answers the API requests a
// service extension plug-in sends, loads plug-ins from a folder and hands them uploads. Its log writes to the console.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using cyravik.Contract.Common;
using cyravik.Contract.Dto;
using cyravik.Contract.Exceptions;
using cyravik.Contract.Operations.AuthenticationModule;
using cyravik.Contract.Operations.Browsing;
using cyravik.Contract.Operations.ImportAdmin;
using cyravik.Contract.Operations.ObjectFunctions;
using cyravik.Contract.Operations.OperationPlugin;
using cyravik.Contract.Operations.UserManagement;
using cyravik.Contract.Plugins.ServiceExtensionPlugin;
using log4net;
using log4net.Config;
using Newtonsoft.Json;

namespace DmsNetServer
{
    public class DmsNetServer : IServiceExtensionPluginHost
    {
        /// <summary>Field that carries a user's object id in its property list (0 for a new user).</summary>
        public const int OBJECTID_FIELD = -100;

        private readonly object _lock = new object();
        private readonly List<dtoRegisteredsystems> _systems;
        private readonly List<dtoAuthenticationmoduleconfiguration> _authModules = new List<dtoAuthenticationmoduleconfiguration>();
        private readonly Dictionary<int, User> _users = new Dictionary<int, User>();
        private readonly List<dtoBatchimportusers> _importUsers = new List<dtoBatchimportusers>();
        private readonly List<dtoOperationpluginconfiguration> _operationPluginConfigs = new List<dtoOperationpluginconfiguration>();
        private int _nextId = 1;
        private bool _stopped;

        private class User
        {
            public int System;
            public List<dvObjectProperty> Properties;
        }

        static DmsNetServer()
        {
            var repository = LogManager.GetRepository(typeof(DmsNetServer).Assembly);
            if (!repository.Configured) BasicConfigurator.Configure(repository);
        }

        public DmsNetServer(IEnumerable<dtoRegisteredsystems> registeredSystems)
        {
            _systems = registeredSystems.ToList();
        }

        public ILog Log { get; } = LogManager.GetLogger(typeof(DmsNetServer));

        /// <summary>Answers a request from the store. Requests and answers are copies, as over the wire.</summary>
        public object RunApiMethod<T>(object request, int systemReference)
        {
            lock (_lock)
            {
                if (_stopped) throw new ApiMethodException("The server has unloaded its plug-ins.");
                return Copy(Answer(Copy(request), systemReference));
            }
        }

        private object Answer(object request, int systemReference)
        {
            switch (request)
            {
                case RegisteredSystems _:
                    return new RegisteredSystemsResponse { SystemsList = _systems };
                case Admin_GetAuthenticationModules _:
                    return new Admin_GetAuthenticationModulesResponse { ResultList = _authModules };
                case Admin_SetAuthenticationModule r:
                    return new Admin_SetAuthenticationModuleResponse { SavedConfiguration = Save(_authModules, r.AuthenticationModuleConfiguration, c => c.Configurationid, (c, id) => c.Configurationid = id) };
                case GetUsersAndGroupsList r:
                    return new GetUsersAndGroupsListResponse
                    {
                        ResultList = _users.Where(u => r.IncludeUsers && u.Value.System == r.FilterBySystemReferenceId)
                            .Select(u => new dtoObjectsBase { Objectid = u.Key, Systemreference = u.Value.System, Name = Field(u.Value.Properties, -101).FieldValueString }).ToList()
                    };
                case GetObjectProperties r:
                    return new GetObjectPropertiesResponse { ObjectPropertyList = r.Purpose == GetObjectProperties.RequestPurpose.Edit ? FindUser(r.ObjectId).Properties : NewUser(r) };
                case SetObjectProperties r:
                    return new SetObjectPropertiesResponse { ObjectPropertyList = SaveUser(r.ObjectPropertyList.ToList(), systemReference) };
                case ImportAdmin_GetImportUsers _:
                    return new ImportAdmin_GetImportUsersResponse { UserList = _importUsers.Where(u => u.Systemreference == systemReference).ToList() };
                case ImportAdmin_SetImportUser r:
                    _importUsers.RemoveAll(u => u.Systemreference == r.ImportUser.Systemreference && string.Equals(u.Username, r.ImportUser.Username, StringComparison.OrdinalIgnoreCase));
                    _importUsers.Add(r.ImportUser);
                    return new ImportAdmin_SetImportUserResponse();
                case Admin_GetOperationPluginConfigurations r:
                    return new Admin_GetOperationPluginConfigurationsResponse { ResultList = _operationPluginConfigs.Where(c => c.Systemreference == r.RegisteredSystem).ToList() };
                case Admin_SetOperationPluginConfiguration r:
                    Save(_operationPluginConfigs, r.OperationPluginConfiguration, c => c.Configurationid, (c, id) => c.Configurationid = id);
                    return new Admin_SetOperationPluginConfigurationResponse();
                case Admin_DeleteOperationPluginConfiguration r:
                    _operationPluginConfigs.RemoveAll(c => r.OperationPluginConfigurationId.Contains(c.Configurationid));
                    return new Admin_DeleteOperationPluginConfigurationResponse();
                default:
                    throw new ApiMethodException("Unknown API method " + request?.GetType().Name);
            }
        }

        /// <summary>Id 0 adds the item with a new id, another id replaces the item that has it.</summary>
        private T Save<T>(List<T> store, T item, Func<T, int> getId, Action<T, int> setId)
        {
            if (getId(item) == 0) setId(item, _nextId++);
            else if (store.RemoveAll(x => getId(x) == getId(item)) == 0) throw new ApiMethodException("No item with id " + getId(item));
            store.Add(item);
            return item;
        }

        private User FindUser(int objectId)
        {
            if (!_users.TryGetValue(objectId, out User user)) throw new ApiMethodException("No user with id " + objectId);
            return user;
        }

        private static dvObjectProperty Field(IList<dvObjectProperty> properties, int fieldId)
        {
            return properties.FirstOrDefault(p => p.FieldId == fieldId) ?? throw new ApiMethodException("Missing field " + fieldId);
        }

        private static List<dvObjectProperty> NewUser(GetObjectProperties request)
        {
            if (request.ObjectTypeId != 1) throw new ApiMethodException("Unknown object type " + request.ObjectTypeId);
            return new List<dvObjectProperty>
            {
                new dvObjectProperty { FieldId = OBJECTID_FIELD, FieldName = "Objectid", FieldType = "N", FieldValueNumeric = 0 },
                new dvObjectProperty { FieldId = -101, FieldName = "Name", FieldType = "S" },
                new dvObjectProperty { FieldId = -102, FieldName = "Description", FieldType = "S" },
                new dvObjectProperty { FieldId = -201, FieldName = "ParentObject", FieldType = "N", FieldValueNumeric = request.ParentObject },
                new dvObjectProperty { FieldId = 1, FieldName = "ApiKey", FieldType = "S" },
                new dvObjectProperty { FieldId = 2, FieldName = "AllowLogin", FieldType = "B", FieldValueBool = false },
                new dvObjectProperty { FieldId = 3, FieldName = "AuthenticationConfigurationId", FieldType = "N" }
            };
        }

        /// <summary>A new user gets its id and its API key here; the key of a saved user stays.</summary>
        private List<dvObjectProperty> SaveUser(List<dvObjectProperty> properties, int systemReference)
        {
            dvObjectProperty idField = Field(properties, OBJECTID_FIELD);
            int id = (int)(idField.FieldValueNumeric ?? 0);
            string apiKey = id == 0 ? Guid.NewGuid().ToString("N") : FindUser(id).Properties.First(p => p.FieldId == 1).FieldValueString;
            if (id == 0) idField.FieldValueNumeric = id = _nextId++;
            Field(properties, 1).FieldValueString = apiKey;
            _users[id] = new User { System = systemReference, Properties = properties };
            return properties;
        }

        private static object Copy(object value)
        {
            return value == null ? null : JsonConvert.DeserializeObject(JsonConvert.SerializeObject(value), value.GetType());
        }

        /// <summary>Creates each class in the folder's assemblies that carries the ServiceExtensionPluginInfo attribute.</summary>
        public static List<IServiceExtensionPlugin> LoadPlugins(string pluginFolder)
        {
            return Directory.GetFiles(pluginFolder, "*.dll")
                .SelectMany(f => Assembly.LoadFrom(f).GetTypes())
                .Where(t => t.IsDefined(typeof(ServiceExtensionPluginInfoAttribute), false))
                .Select(t => (IServiceExtensionPlugin)Activator.CreateInstance(t)).ToList();
        }

        public void Load(IServiceExtensionPlugin plugin)
        {
            plugin.ServiceExtensionPluginHost = this;
            plugin.Init();
        }

        /// <summary>Stores an upload from a client of the system in the plug-in's working folder and hands it on.</summary>
        public void Upload(IServiceExtensionPlugin plugin, string file, int systemReference)
        {
            Directory.CreateDirectory(plugin.WorkingFolder);
            string cached = Path.Combine(plugin.WorkingFolder, Path.GetFileName(file));
            File.Copy(file, cached, true);
            plugin.ProcessUpload(cached, new ServiceExtensionUploadCacheObject { ActiveUserSessionDto = new dtoUsersessions { Systemreference = systemReference } });
        }

        /// <summary>Calls UnInit; afterwards the server answers the plug-in no more.</summary>
        public void Unload(IServiceExtensionPlugin plugin)
        {
            plugin.UnInit();
            lock (_lock) _stopped = true;
        }
    }
}
