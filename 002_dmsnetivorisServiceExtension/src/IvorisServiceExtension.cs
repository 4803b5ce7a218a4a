/*
 * Implements a service-extension plugin that gives clients a barcode upload route and keeps each
 * configured system's accounts and plugin settings in line with a settings XML file. Init finds
 * the file relative to the assembly and loads it through the change handler. The same handler runs
 * again on every ConfigurationChanged event and, for each registered system that has a matching
 * settings entry, provisions an import user, an API authentication module with its technical user,
 * and an operation plugin configuration. GetUploadRoutesForSession offers the route only when the
 * system's TransferPath contains a Barcode folder, and ProcessUpload moves uploaded files into
 * that folder under a free name. The fields _settings, _baseTransferPath and _apiSettingsHelper
 * are written only by the change handler and read by the other methods, so nothing works until
 * Init has found the file. Most failures are only logged; ProcessUpload is the one method that
 * throws its own exception type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Configuration;
using System.Runtime.Serialization;
using System.Threading;
using dms.net.ivoris.Common.Helper;
using dms.net.ivoris.Common.Settings;
using cyravik.Contract;
using cyravik.Contract.Common;
using cyravik.Contract.Dto;
using cyravik.Contract.Exceptions;
using cyravik.Contract.Operations.AuthenticationModule;
using cyravik.Contract.Operations.Browsing;
using cyravik.Contract.Operations.ObjectFunctions;
using cyravik.Contract.Operations.OperationPlugin;
using cyravik.Contract.Operations.UserManagement;
using cyravik.Contract.Operations.ImportAdmin;
using cyravik.Contract.Plugins.ServiceExtensionPlugin;

namespace dms.net.ivoris.ServiceExtension
{
    /// <summary>
    /// Registers the class with the plugin host under this class string and name;
    /// GetUploadRoutesForSession repeats the same class string as the route's ServiceExtensionName.
    /// </summary>
    [ServiceExtensionPluginInfo(ServiceExtensionPluginClass = "dms.net.ivoris.ServiceExtension", ServiceExtensionPluginName = "ivoris", ServiceExtensionPluginDescription = "dms.net ivoris-Schnittstelle")]
    public class IvorisServiceExtension : IServiceExtensionPlugin
    {
        /// <summary>
        /// Login name that CheckForApiSettings uses to find the technical user in each system; a
        /// user with a different name is not found, so a new one would be created on the next run.
        /// </summary>
        private const string API_USER_NAME = "IVORIS_API_USER";
        /// <summary>
        /// Written both into the authentication module description and into the technical user's
        /// description field; a stored user description that differs marks the user as modified and
        /// triggers a save.
        /// </summary>
        private const string API_USER_DESCRIPTION = "Technischer Benutzer / Notwendig zum Betrieb der ivoris-Schnittstelle / Nicht manuell ändern oder deaktivieren!";

        /// <summary>
        /// Thrown by ProcessUpload when an upload could not be moved into the barcode folder or a
        /// required setting, folder or file is absent; each constructor only passes its arguments
        /// to Exception.
        /// </summary>
        public class DmsNetIvorisServiceExtensionException : Exception
        {
            public DmsNetIvorisServiceExtensionException()
            {
            }

            public DmsNetIvorisServiceExtensionException(string message)
                : base(message)
            {
            }

            public DmsNetIvorisServiceExtensionException(string message, Exception inner)
                : base(message, inner)
            {
            }

            /// <summary>
            /// Serialization constructor, letting the exception be rebuilt from SerializationInfo
            /// when it crosses a serialization boundary.
            /// </summary>
            protected DmsNetIvorisServiceExtensionException(
                SerializationInfo info,
                StreamingContext context) : base(info, context)
            {
            }
        }

        /// <summary>
        /// Reads the settings file and raises ConfigurationChanged; it stays null until Init finds
        /// the file, and the change handler does nothing while it is null.
        /// </summary>
        private SettingsHelper _settingsHelper = null;
        /// <summary>
        /// Reads and writes the API connection file under _baseTransferPath; it is created only
        /// when the change handler resolves a new base path, and CheckForApiSettings skips writing
        /// with a warning while it is null.
        /// </summary>
        private DmsNetApiConnectionsHelper _apiSettingsHelper = null;

        /// <summary>
        /// Set by the host before Init; all logging and all API calls in this class go through it.
        /// </summary>
        public IServiceExtensionPluginHost ServiceExtensionPluginHost { get; set; }
        /// <summary>
        /// Last result of ReadSettings; it is null before the first read or when ReadSettings
        /// returned null, and each method checks it and its SystemSettings list before use.
        /// </summary>
        private CKSettings _settings = null;

        /// <summary>
        /// Parent folder of the first settings entry's TransferPath, for example D:\Transfer for
        /// D:\Transfer\Sys1; it keeps its old value when a later read yields an empty or
        /// nonexistent path.
        /// </summary>
        private string _baseTransferPath = null;

        private Dictionary<int, CKSystemSettings> _systemSettings = null;

        /// <summary>
        /// Tells the host which type carries upload information for this plugin.
        /// </summary>
        public Type UploadInformationType => typeof(IvorisUploadInformation);

        /// <summary>
        /// Folder under the local application data of the account running the host; the path is
        /// built on each read and is not created here.
        /// </summary>
        public string WorkingFolder => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "dranovel", "ivoris", "uploads");

        /// <summary>
        /// Resolves the specific upload routes for all installed plugins.
        /// </summary>
        /// <param name="userSession">Current user session</param>
        /// <returns>A list of routs supported by this plugin. This list will be stored temporarily by the calling system and can be used by the client.</returns>
        public IList<dtoServiceextensionuploadroute> GetUploadRoutesForSession(dtoUsersessions userSession)
        {
            // Stays empty when no settings or no matching system exist, so the session receives no
            // route instead of an error.
            List<dtoServiceextensionuploadroute> result = new List<dtoServiceextensionuploadroute>();
            if (_settings != null && _settings.SystemSettings != null)
            {
                ServiceExtensionPluginHost.Log.DebugFormat("Found {0} settings for dms.net.ivoris.ServiceExtension.", _settings.SystemSettings.Count);
                // Takes the settings entry whose DmsnetSystemId equals the session's
                // Systemreference; if several entries share that id, the first one wins.
                var ckSettings = _settings.SystemSettings.Where(x => x.DmsnetSystemId == userSession.Systemreference).FirstOrDefault();
                if (ckSettings != null)
                {
                    // The route depends on <TransferPath>\Barcode, the same folder ProcessUpload
                    // later moves uploaded files into.
                    DirectoryInfo importfolder = new DirectoryInfo(Path.Combine(ckSettings.TransferPath, "Barcode"));
                    try
                    {
                        // Creating the folder here lets the route appear on the first request
                        // after settings exist; a failed create is only logged, and the Exists
                        // check below then leaves the route out.
                        if (!importfolder.Exists)
                        {
                            ServiceExtensionPluginHost.Log.WarnFormat("Could not find dms.net.ivoris.ServiceExtension importfolder {0} for barcode import. Trying to create it.", importfolder.FullName);
                            importfolder.Create();
                            // Refresh reloads the cached state of the DirectoryInfo, so the Exists
                            // check below reflects the folder that was just created.
                            importfolder.Refresh();
                            ServiceExtensionPluginHost.Log.InfoFormat("Sucessfully created of dms.net.ivoris.ServiceExtension importfolder {0} for barcode import", importfolder.FullName);
                        }
                    }
                    catch (Exception ex)
                    {
                        ServiceExtensionPluginHost.Log.ErrorFormat("Could not create dms.net.ivoris.ServiceExtension importfolder {0} for barcode import. Details: {1}", importfolder.FullName, ex.Message);
                    }
                    if (importfolder.Exists)
                    {
                        // The route is offered only while the folder exists, so clients of a
                        // system whose folder cannot be created never see the barcode command.
                        result.Add(new dtoServiceextensionuploadroute()
                        {
                            ServiceExtensionName = "dms.net.ivoris.ServiceExtension",
                            UploadRoute = "Barcode",
                            CommandText = "Übertragen",
                            ScanFileTypes = 1,
                            CommandDescription = "Überträgt ein Barcodedokument in das dms.net.",
                            CommandTitle = "ivoris Barcodescan",
                            BarcodeSettings = new cyravik.Contract.Configuration.AutoProfiler.BarcodeParserSettings()
                            {
                                AutomaticRecognition = true,
                                ConvertToPdf = true,
                                RenderPdfPages = false,
                                ScanInterval = 1,
                                ExpectedBarcodes = 2,
                                BarcodeParserList = new List<cyravik.Contract.Configuration.AutoProfiler.SingleBarcodeParserSettings>() {
                                    new cyravik.Contract.Configuration.AutoProfiler.SingleBarcodeParserSettings()
                                    {
                                        // The single enabled CODE128 parser accepts values
                                        // matching CK\d{8}, such as CK00012345, and stores the
                                        // match under CKBARCODE, the same field name the route
                                        // itself declares below.
                                        BarcodeFieldName = "CKBARCODE",
                                        BarcodeScanDirection = cyravik.Contract.Configuration.AutoProfiler.SingleBarcodeParserSettings.ScanDirection.FromTopLeftToBottomRight,
                                        Description = null,
                                        Name = "CK-Barcode",
                                        Enabled = true,
                                        Pattern = @"CK\d{8}",
                                        RecognitionBarcodeType = cyravik.Contract.Configuration.AutoProfiler.SingleBarcodeParserSettings.BarcodeType.CODE128
                                    }
                                }
                            },
                            BarcodeObjecttype = 47,
                            BarcodeObjecttypeDefintion = -208,
                            BarcodeFieldName = "CKBARCODE",
                            BarcodeDisplayPathSelector = ""
                        });
                    }
                    else
                    {
                        ServiceExtensionPluginHost.Log.ErrorFormat("Could not initialize dms.net.ivoris.ServiceExtension importfolder {0} for barcode import. Plugin will not be loaded by clients.", importfolder.FullName);
                    }
                    // This debug line is written whether or not the route was actually added.
                    ServiceExtensionPluginHost.Log.DebugFormat("Added dms.net.ivoris.ServiceExtension with command {0}", "ivoris Barcodescan");
                }
                else
                {
                    ServiceExtensionPluginHost.Log.DebugFormat("Could not find any settings for dms.net.ivoris.ServiceExtension(System:{0})", userSession.Systemreference);
                }
            }
            else
            {
                // Reached when no settings have been loaded at all, for example before Init found
                // the settings file.
                ServiceExtensionPluginHost.Log.DebugFormat("Could not find any settings for dms.net.ivoris.ServiceExtension(System:{0})", userSession.Systemreference);
            }
            return result;
        }

        /// <summary>
        /// This is host based call to let the plugin execute necessary steps to initialize after being loaded by the ServiceExtensionPluginHost.
        /// </summary>
        public void Init()
        {
            // The settings path is derived from the assembly's location. For an assembly at
            // C:\P\A.B\bin\x.dll, projectFolder is C:\P, the root name is A, and the file is
            // looked up as C:\P\A.AutoProfiler\Dispatchers\ followed by the file name below.
            FileInfo serviceLocation = new FileInfo(Assembly.GetExecutingAssembly().Location);

            DirectoryInfo projectFolder = serviceLocation.Directory.Parent.Parent;
            
            string nameSpaceRootName = serviceLocation.Directory.Parent.Name;
            // Requires the parent folder name to contain a dot; otherwise LastIndexOf returns -1
            // and Substring throws ArgumentOutOfRangeException, which escapes Init.
            nameSpaceRootName = nameSpaceRootName.Substring(0, nameSpaceRootName.LastIndexOf('.'));

            DirectoryInfo autoProfilerFolder = new DirectoryInfo(Path.Combine(projectFolder.FullName, nameSpaceRootName + ".AutoProfiler"));
            DirectoryInfo dispatcherFolder = new DirectoryInfo(Path.Combine(autoProfilerFolder.FullName, "Dispatchers"));
            string settingsFile = Path.Combine(dispatcherFolder.FullName, "dms.net.ivoris.settings.xml");

            if (File.Exists(settingsFile))
            {
                _settingsHelper = new SettingsHelper(settingsFile);
                // Subscribing first means later file changes reapply the settings; the direct call
                // then performs the first load and all provisioning synchronously inside Init.
                _settingsHelper.ConfigurationChanged += _settingsHelper_ConfigurationChanged;
                _settingsHelper_ConfigurationChanged(this, new EventArgs());

                ServiceExtensionPluginHost.Log.Info("Sucessfully loaded ivoris interface");
            }
            else
            {
                // Without the file no settings are ever loaded, so no routes are offered and every
                // call to ProcessUpload ends in an exception.
                ServiceExtensionPluginHost.Log.Warn("Could not find ivoris settingsfile. (" + dispatcherFolder.FullName + ")");
            }
        }

        /// <summary>
        /// This method is internally called by client to handle the specific command line parameters of avaliable upload routes and pass them to specialized dms.net plugins.
        /// </summary>
        /// <param name="fileName">Filename that has been uploaded by the client</param>
        /// <param name="uploadObject">Upload object that implements the plugin interface IServiceenxtensionUploadObject</param>
        public void ProcessUpload(string fileName, ServiceExtensionUploadCacheObject uploadObject)
        {
            // exceptionThrown starts true and is cleared only after a successful move, so every
            // path that leaves the file unmoved ends in the exception at the bottom: absent
            // settings, folder or file, or six failed move attempts.
            FileInfo file = new FileInfo(fileName);
            bool exceptionThrown = true;
            bool fileMoved = false;
            int moveRetries = 0;

            if (_settings != null && _settings.SystemSettings != null)
            {
                CKSystemSettings ckSettings = null;
                // The upload is not matched to the session's system here. With exactly one
                // settings entry that entry is used; otherwise the first entry flagged
                // GlobalImport is used, and with several entries and none flagged the upload
                // fails.
                if (_settings.SystemSettings.Count == 1)
                {
                    ckSettings = _settings.SystemSettings[0];
                }
                else
                {
                    ckSettings = _settings.SystemSettings.Where(x => x.GlobalImport).FirstOrDefault();
                }

                if (ckSettings != null)
                {
                    DirectoryInfo barcodeFolder = new DirectoryInfo(Path.Combine(ckSettings.TransferPath, "Barcode"));
                    if (barcodeFolder.Exists)
                    {
                        if (file.Exists)
                        {
                            // fileMoved serves only as the loop exit and is also set when giving
                            // up, so exceptionThrown is what tells success from failure.
                            while (!fileMoved)
                            {
                                try
                                {
                                    // The free target name is computed again on each attempt, so a
                                    // name taken by another file between attempts gets a higher
                                    // suffix.
                                    file.MoveTo(GetUniqueFileName(barcodeFolder.FullName, Path.GetFileNameWithoutExtension(file.Name), file.Extension));
                                    exceptionThrown = false;
                                    fileMoved = true;
                                }
                                catch (Exception mvEx)
                                {
                                    ServiceExtensionPluginHost.Log.Warn(string.Format("Could not move uploaded file {0} for dms.net.ivoris.ServiceExtension. Retry... (System:{1}[{2}]) Details:{3}", file.FullName, ckSettings.SystemName, ckSettings.DmsnetSystemId, mvEx.ToString()));
                                }

                                if (!fileMoved)
                                {
                                    moveRetries += 1;
                                    // Each failure increments moveRetries; failures one to five
                                    // each pause 200 ms, and the sixth failure raises the count to
                                    // 6, which ends the loop after six attempts and about one
                                    // second of waiting.
                                    if (moveRetries > 5)
                                    {
                                        fileMoved = true;
                                        ServiceExtensionPluginHost.Log.Error(string.Format("Could not move uploaded file {0} for dms.net.ivoris.ServiceExtension after 5 retries. Moving file canceled. (System:{1}[{2}])", file.FullName, ckSettings.SystemName, ckSettings.DmsnetSystemId));
                                    }
                                    else
                                    {
                                        Thread.Sleep(200);
                                    }
                                }
                            }
                        }
                        else
                        {
                            ServiceExtensionPluginHost.Log.ErrorFormat("Could not find uploaded file {0} for dms.net.ivoris.ServiceExtension. (System:{1}[{2}])", file.FullName, ckSettings.SystemName, ckSettings.DmsnetSystemId);
                        }
                    }
                    else
                    {
                        ServiceExtensionPluginHost.Log.ErrorFormat("Could not find barcode folder {0} for dms.net.ivoris.ServiceExtension. (System:{1}[{2}])", barcodeFolder.FullName, ckSettings.SystemName, ckSettings.DmsnetSystemId);
                    }
                }
                else
                {
                    // The system reference in this message is read with null-conditional access
                    // and comes from the upload object, because no settings entry was selected.
                    ServiceExtensionPluginHost.Log.ErrorFormat("Could not find settings for first dms.net.ivoris.ServiceExtension. (System:{0})", uploadObject?.ActiveUserSessionDto?.Systemreference);
                }
            }
            else
            {
                ServiceExtensionPluginHost.Log.ErrorFormat("No settings were loaded for dms.net.ivoris.ServiceExtension. (System:{0})", uploadObject.ActiveUserSessionDto.Systemreference);
            }
            // The thrown exception carries no inner exception, so the move failure details exist
            // only in the log entries above.
            if (exceptionThrown)
                throw new DmsNetIvorisServiceExtensionException("Fehler beim Verarbeiten der Barcodeübertragung.");
        }

        /// <summary>
        /// Returns the first free path in the folder: the plain name first, then name(1), name(2)
        /// and so on before the extension. For example, scan.pdf with scan.pdf and scan(1).pdf
        /// already present yields scan(2).pdf.
        /// </summary>
        private string GetUniqueFileName(string folder, string baseFileName, string fileExtension)
        {
            int fileIndex = 0;
            var fileInstance = new FileInfo(Path.Combine(folder, baseFileName + fileExtension));

            var folderInstance = new DirectoryInfo(folder);

            while (fileInstance.Exists)
            {
                fileIndex++;
                fileInstance = new FileInfo(Path.Combine(folder, baseFileName + string.Format("({0}){1}", fileIndex, fileExtension)));
            }

            return fileInstance.FullName;
        }

        private IList<dtoRegisteredsystems> LoadRegisteredSystems()
        {
            IList<dtoRegisteredsystems> result = null;
            // Requests all registered systems, passing 1 as the system argument as the other admin
            // calls here do; it returns null when the response or its list is absent, and the
            // change handler treats that the same as an empty list.
            RegisteredSystemsResponse response = (RegisteredSystemsResponse)ServiceExtensionPluginHost.RunApiMethod<RegisteredSystemsResponse>(new RegisteredSystems(), 1);
            if (response != null && response.SystemsList != null)
            {
                result = response.SystemsList;
            }
            return result;
        }

        /// <summary>
        /// Builds a new DmsNetApiConnections entry holding the API key, both system ids and the
        /// TransferPath of each registered system that has settings, and writes it only if it
        /// differs from the file's current content. Before adding each entry it saves an API
        /// authentication module for that system and makes sure the technical user exists and is
        /// bound to that module.
        /// </summary>
        private void CheckForApiSettings(IList<dtoRegisteredsystems> registeredSystems)
        {
            DmsNetApiConnections apiSettings = new DmsNetApiConnections();
            if (_settings != null && _settings.SystemSettings != null)
            {
                apiSettings.ServerUrl = clsHelper.ReplaceLocalhostWithMachineName(_settings.ServerUrl);
                // DateEdited changes on every run; whether the timestamp alone causes a write
                // depends on how DmsNetApiConnections.Equals compares, which decides the write
                // below.
                apiSettings.DateEdited = DateTime.Now;
                if (registeredSystems != null)
                {
                    apiSettings.RegisteredSystems = new List<RegisteredSystem>();

                    // The authentication modules are fetched once and then searched per system by
                    // Systemreference and the module name IVORIS_API.
                    Admin_GetAuthenticationModulesResponse moduleResponse = (Admin_GetAuthenticationModulesResponse)ServiceExtensionPluginHost.RunApiMethod<Admin_GetAuthenticationModulesResponse>(new Admin_GetAuthenticationModules(), 1);
                    IList<dtoAuthenticationmoduleconfiguration> authModules = moduleResponse.ResultList;

                    using (var enumReSys = registeredSystems.GetEnumerator())
                    {
                        while (enumReSys.MoveNext())
                        {
                            var regSys = enumReSys.Current;
                            var sysSettings = _settings.SystemSettings.Where(x => x.DmsnetSystemId == regSys.Systemreferenceid).FirstOrDefault();
                            if (sysSettings != null)
                            {
                                dtoAuthenticationmoduleconfiguration apiSetting = null;
                                dtoAuthenticationmoduleconfiguration existingSetting = authModules.FirstOrDefault(ap => sysSettings.DmsnetSystemId == ap.Systemreference && ap.Authenticationmodulename == "IVORIS_API");
                                // A new module with Configurationid 0 is prepared for the case
                                // that none exists yet; its property list, with UseDvImportContext
                                // set to false, is sent in both cases because only
                                // AuthenticationModuleConfiguration is swapped below.
                                Admin_SetAuthenticationModule setAuthMod = new Admin_SetAuthenticationModule()
                                {
                                    AuthenticationModuleConfiguration = new dtoAuthenticationmoduleconfiguration()
                                    {
                                        Authenticationmodulename = "IVORIS_API",
                                        Authenticationmoduledescription = API_USER_DESCRIPTION,
                                        Authenticationmoduleclass = "cyravik.AuthenticationModule.Api",
                                        Systemreference = regSys.Systemreferenceid,
                                        Configurationid = 0,
                                        Isactive = 1
                                    },
                                    ConfigurationPropertyList = new List<cyravik.Contract.Plugins.AuthenticationModulePlugin.AuthenticationModuleConfigurationValue>()
                                    {
                                        new cyravik.Contract.Plugins.AuthenticationModulePlugin.AuthenticationModuleConfigurationValue()
                                        {
                                            FieldId = 1,
                                            FieldName = "UseDvImportContext",
                                            FieldType = "B",
                                            FieldValueBool = false
                                        }
                                    }
                                };
                                // An existing module is resent with its description and Isactive
                                // reset, so a module deactivated by hand becomes active again on
                                // every run.
                                if (existingSetting != null)
                                {
                                    setAuthMod.AuthenticationModuleConfiguration = existingSetting;
                                    setAuthMod.AuthenticationModuleConfiguration.Authenticationmoduledescription = API_USER_DESCRIPTION;
                                    setAuthMod.AuthenticationModuleConfiguration.Isactive = 1;
                                }
                                Admin_SetAuthenticationModuleResponse setAuthModResponse = (Admin_SetAuthenticationModuleResponse)ServiceExtensionPluginHost.RunApiMethod<Admin_SetAuthenticationModuleResponse>(setAuthMod, 1);
                                // The saved configuration supplies the Configurationid that the
                                // user's AuthenticationConfigurationId field must match further
                                // down.
                                apiSetting = setAuthModResponse.SavedConfiguration;

                                // Lists only the users of this system, with the system id as the
                                // call's system argument; the technical user is then found by
                                // Systemreference and API_USER_NAME.
                                GetUsersAndGroupsListResponse usrResponse = (GetUsersAndGroupsListResponse)ServiceExtensionPluginHost.RunApiMethod<GetUsersAndGroupsListResponse>(new GetUsersAndGroupsList()
                                {
                                    FilterBySystemReferenceId = regSys.Systemreferenceid,
                                    IncludeUsers = true,
                                    IncludeGroups = false,
                                    IncludeEmptyValue = false
                                }, regSys.Systemreferenceid);
                                IList<dtoObjectsBase> usrResList = usrResponse.ResultList;
                                dtoObjectsBase apiUserObj = usrResList.FirstOrDefault(au => sysSettings.DmsnetSystemId == au.Systemreference && au.Name == API_USER_NAME);
                                GetObjectProperties getObjProps = null;

                                // An existing user is opened for editing, while a missing one is
                                // requested as a new object; both requests use the system's
                                // Admingroup as parent.
                                if (apiUserObj != null)
                                {
                                    getObjProps = new GetObjectProperties()
                                    {
                                        ObjectId = apiUserObj.Objectid,
                                        Purpose = GetObjectProperties.RequestPurpose.Edit,
                                        ParentObject = regSys.Admingroup
                                    };
                                }
                                else
                                {
                                    getObjProps = new GetObjectProperties()
                                    {
                                        ObjectTypeId = 1, // useraccount 
                                        Purpose = GetObjectProperties.RequestPurpose.New,
                                        ParentObject = regSys.Admingroup
                                    };
                                }
                                GetObjectPropertiesResponse objPropResponse = (GetObjectPropertiesResponse)ServiceExtensionPluginHost.RunApiMethod<GetObjectPropertiesResponse>(getObjProps, regSys.Systemreferenceid);

                                IList<dvObjectProperty> objPropList = objPropResponse.ObjectPropertyList;
                                // modified starts true for a new user, so a new user is always
                                // saved; for an existing user it becomes true as soon as any
                                // enforced field differs from its target value.
                                bool modified = apiUserObj == null;
                                string apiKey = null;
                                // Forces AllowLogin to true, AuthenticationConfigurationId to the
                                // saved module's id, and the fields with ids -201, -101 and -102
                                // to Admingroup, API_USER_NAME and API_USER_DESCRIPTION. Field id
                                // 1 is only read, as the current API key. Because of the else-if
                                // order, a property matched by FieldName is not checked again by
                                // FieldId.
                                foreach (var prop in objPropList)
                                {
                                    if (prop.FieldName == "AllowLogin")
                                    {
                                        modified = modified || prop.FieldValueBool != true;
                                        prop.FieldValueBool = true;
                                    }
                                    else if (prop.FieldName == "AuthenticationConfigurationId")
                                    {
                                        modified = modified || prop.FieldValueNumeric != apiSetting.Configurationid;
                                        prop.FieldValueNumeric = apiSetting.Configurationid;
                                    }
                                    else if (prop.FieldId == -201)
                                    {
                                        modified = modified || prop.FieldValueNumeric != regSys.Admingroup;
                                        prop.FieldValueNumeric = regSys.Admingroup;
                                    }
                                    else if (prop.FieldId == -101)
                                    {
                                        modified = modified || prop.FieldValueString != API_USER_NAME;
                                        prop.FieldValueString = API_USER_NAME;
                                    }
                                    else if (prop.FieldId == -102)
                                    {
                                        modified = modified || prop.FieldValueString != API_USER_DESCRIPTION;
                                        prop.FieldValueString = API_USER_DESCRIPTION;
                                    }
                                    else if (prop.FieldId == 1)
                                    {
                                        apiKey = prop.FieldValueString;
                                    }
                                }
                                if (modified)
                                {
                                    // After a save the key is re-read from field id 1 of the
                                    // returned property list, replacing any value read above; an
                                    // absent response, list or field leaves the key null.
                                    apiKey = ((SetObjectPropertiesResponse)ServiceExtensionPluginHost.RunApiMethod<SetObjectPropertiesResponse>(new SetObjectProperties(){ ObjectPropertyList = objPropList }, regSys.Systemreferenceid))?.ObjectPropertyList?.FirstOrDefault(p => p.FieldId == 1)?.FieldValueString;
                                }
                                // Only systems with a matching settings entry appear in the
                                // connection file; other registered systems are left out.
                                apiSettings.RegisteredSystems.Add(new RegisteredSystem() { ApiKey = apiKey, IvorisId = sysSettings.IvorisSystemId, DmsId = sysSettings.DmsnetSystemId, TransferPath = sysSettings.TransferPath });
                            }
                        }
                    }
                }
                // A write needs both the base transfer path and the helper created for it, and
                // both are set only by the change handler.
                if (!string.IsNullOrEmpty(_baseTransferPath))
                {
                    if (_apiSettingsHelper != null)
                    {
                        try
                        {
                            DmsNetApiConnections currentApiSettings = _apiSettingsHelper.ReadConfiguration();
                            // Writing only on a difference keeps an unchanged configuration from
                            // rewriting the file on each reload; read and write errors are logged
                            // and not rethrown.
                            if (!apiSettings.Equals(currentApiSettings))
                            {
                                _apiSettingsHelper.WriteConfiguration(apiSettings);
                            }
                        }
                        catch (Exception ex1)
                        {
                            ServiceExtensionPluginHost.Log.Error("Error while updating dms.net API settings for ivoris. Details:", ex1);
                        }
                    }
                    else
                    {
                        ServiceExtensionPluginHost.Log.Warn("dms.net API configuration for ivoris not possible: Writing API settings is not possible. Please check ivoris interface settings for dme.net.");
                    }
                }
                else
                {
                    ServiceExtensionPluginHost.Log.Warn("dms.net API configuration for ivoris not possible: Tranferpath is not set.");
                }
            }
            else
            {
                ServiceExtensionPluginHost.Log.Warn("dms.net API configuration for ivoris not possible: No Ivoris settings found.");
            }
        }

        /// <summary>
        /// For each registered system that has settings, finds the import user with the fixed user
        /// name (compared ignoring case) or prepares a new one. It then saves that user with the
        /// configured password and with type 1 when the system's GlobalImport is set, else 0. A
        /// save is therefore sent for every such system on every run, and an existing user is
        /// updated as well.
        /// </summary>
        private void CheckForBatchImportUser(IList<dtoRegisteredsystems> registeredSystems)
        {
            if (_settings != null && _settings.SystemSettings != null)
            {
                if (registeredSystems != null)
                {
                    using (var enumReSys = registeredSystems.GetEnumerator())
                    {
                        while (enumReSys.MoveNext())
                        {
                            var regSys = enumReSys.Current;
                            var sysSettings = _settings.SystemSettings.Where(x => x.DmsnetSystemId == regSys.Systemreferenceid).FirstOrDefault();
                            if (sysSettings != null)
                            {
                                ImportAdmin_GetImportUsersResponse apiImportUserResponse = (ImportAdmin_GetImportUsersResponse)ServiceExtensionPluginHost.RunApiMethod<ImportAdmin_GetImportUsersResponse>(new ImportAdmin_GetImportUsers(), regSys.Systemreferenceid);
                                // When the import user list is absent, the system is skipped
                                // without any log entry.
                                if (apiImportUserResponse != null && apiImportUserResponse.UserList != null)
                                {
                                    var apiImportUser = apiImportUserResponse.UserList.Where(x => x.Username.Equals("dms.net.ivoris", StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault();
                                    if (apiImportUser == null)
                                    {
                                        apiImportUser = new dtoBatchimportusers()
                                        {
                                            Allowlogin = true,
                                            NewPassword = "<BATCH_IMPORT_USER_PASSWORD>",
                                            Systemreference = regSys.Systemreferenceid,
                                            Username = "dms.net.ivoris",
                                            Batchimportusertype = sysSettings.GlobalImport ? 1 : 0
                                        };
                                        try
                                        {
                                            ImportAdmin_SetImportUserResponse apiSetBatchresponse = (ImportAdmin_SetImportUserResponse)ServiceExtensionPluginHost.RunApiMethod<ImportAdmin_SetImportUserResponse>(new ImportAdmin_SetImportUser()
                                            {
                                                ImportUser = apiImportUser
                                            }, regSys.Systemreferenceid);
                                            ServiceExtensionPluginHost.Log.InfoFormat("Created ivoris batchimportuser for system ({0}[{1}])", regSys.Systemname, regSys.Systemreferenceid);
                                        }
                                        catch (Exception setAPiUserEx)
                                        {
                                            // A failed save is logged per system, and the loop
                                            // goes on with the next registered system.
                                            ServiceExtensionPluginHost.Log.Error(string.Format("Could not create ivoris batchimport user for system ({0}[{1}]). Details:", regSys.Systemname, regSys.Systemreferenceid), setAPiUserEx);
                                        }
                                    }
                                    else
                                    {
                                        // An existing user gets its type and password overwritten
                                        // every time, so manual changes to either are undone on
                                        // the next reload.
                                        apiImportUser.Batchimportusertype = sysSettings.GlobalImport ? 1 : 0;
                                        apiImportUser.NewPassword = "<BATCH_IMPORT_USER_PASSWORD>";
                                        try
                                        {
                                            ImportAdmin_SetImportUserResponse apiSetBatchresponse = (ImportAdmin_SetImportUserResponse)ServiceExtensionPluginHost.RunApiMethod<ImportAdmin_SetImportUserResponse>(new ImportAdmin_SetImportUser()
                                            {
                                                ImportUser = apiImportUser
                                            }, regSys.Systemreferenceid);
                                            ServiceExtensionPluginHost.Log.InfoFormat("Updated ivoris batchimportuser for system ({0}[{1}])", regSys.Systemname, regSys.Systemreferenceid);
                                        }
                                        catch (Exception setAPiUserEx)
                                        {
                                            ServiceExtensionPluginHost.Log.Error(string.Format("Could not update ivoris batchimport user for system ({0}[{1}]). Details:", regSys.Systemname, regSys.Systemreferenceid), setAPiUserEx);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes each registered system that has a matching settings entry on to
        /// CheckForOperationPluginConfiguration.
        /// </summary>
        private void CheckForOperationPluginConfigurations(IList<dtoRegisteredsystems> registeredSystems)
        {
            if (_settings != null && _settings.SystemSettings != null)
            {
                if (registeredSystems != null)
                {
                    using (var enumReSys = registeredSystems.GetEnumerator())
                    {
                        while (enumReSys.MoveNext())
                        {
                            var regSys = enumReSys.Current;
                            var sysSettings = _settings.SystemSettings.Where(x => x.DmsnetSystemId == regSys.Systemreferenceid).FirstOrDefault();
                            if (sysSettings != null)
                            {
                                CheckForOperationPluginConfiguration(regSys.Systemreferenceid);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Ignores ids of 0 or less. It reads the system's operation plugin configurations and
        /// keeps those with the plugin class used below. A system with settings and no such
        /// configuration gets a new active one at Position 0, and an existing configuration is left
        /// as it is. A system without settings has all matching configurations removed in one
        /// delete call.
        /// </summary>
        private void CheckForOperationPluginConfiguration(int registeredSystem)
        {
            if (registeredSystem > 0)
            {

                // The request names the target system itself, while 1 is passed as the call's
                // system argument.
                Admin_GetOperationPluginConfigurationsResponse configurationResponse = (Admin_GetOperationPluginConfigurationsResponse)ServiceExtensionPluginHost.RunApiMethod<Admin_GetOperationPluginConfigurationsResponse>(new Admin_GetOperationPluginConfigurations()
                {
                    RegisteredSystem = registeredSystem
                }, 1);
                List<dtoOperationpluginconfiguration> ckPluginConfigs = new List<dtoOperationpluginconfiguration>();
                if (configurationResponse != null && configurationResponse.ResultList != null)
                {
                    // If the response or its list is absent, ckPluginConfigs stays empty, so a
                    // system with settings would receive a new configuration even though one might
                    // already exist.
                    ckPluginConfigs = configurationResponse.ResultList.Where(x => x.Operationpluginclass == "dms.net.ivoris.OperationPlugin" && x.Systemreference == registeredSystem).ToList();
                }

                var config = _settings.SystemSettings.Where(x => x.DmsnetSystemId == registeredSystem).FirstOrDefault();
                if (config != null)
                {
                    if (ckPluginConfigs.Count == 0)
                    {
                        try
                        {
                            Admin_SetOperationPluginConfigurationResponse setConfigurationResponse = (Admin_SetOperationPluginConfigurationResponse)ServiceExtensionPluginHost.RunApiMethod<Admin_SetOperationPluginConfigurationResponse>(new Admin_SetOperationPluginConfiguration()
                            {
                                OperationPluginConfiguration = new dtoOperationpluginconfiguration()
                                {
                                    Operationpluginclass = "dms.net.ivoris.OperationPlugin",
                                    Operationpluginname = "dms.net.ivoris.OperationPlugin",
                                    Systemreference = registeredSystem,
                                    Isactive = 1,
                                    Position = 0
                                }
                            }, 1);
                            ServiceExtensionPluginHost.Log.InfoFormat("Added dms.net.ivoris.OperationPluginConfiguration for registeredsystem {0}", registeredSystem);
                        }
                        catch (Exception apiEx)
                        {
                            // Only the system id is logged; the caught exception's details are not
                            // written.
                            ServiceExtensionPluginHost.Log.ErrorFormat("Could not add dms.net.ivoris.OperationPluginConfiguration for registeredsystem {0}", registeredSystem);
                        }
                    }
                }
                else
                {
                    if(ckPluginConfigs.Count > 0)
                    {
                        try
                        {
                            Admin_DeleteOperationPluginConfigurationResponse removeConfigResponse = null;
                            // All matching configuration ids are deleted in one request, so
                            // duplicates for a system are removed together.
                            removeConfigResponse = (Admin_DeleteOperationPluginConfigurationResponse)ServiceExtensionPluginHost.RunApiMethod<Admin_DeleteOperationPluginConfigurationResponse>(new Admin_DeleteOperationPluginConfiguration()
                            {
                                OperationPluginConfigurationId = ckPluginConfigs.Select(x => x.Configurationid).ToList()
                            }, 1);
                            ServiceExtensionPluginHost.Log.InfoFormat("Removed dms.net.ivoris.OperationPluginConfiguration for registeredsystem {0}", registeredSystem);
                        }
                        catch (Exception apiEx)
                        {
                            ServiceExtensionPluginHost.Log.DebugFormat("Could not find dms.net.ivoris.OperationPluginConfiguration for registeredsystem {0}", registeredSystem);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs once from Init and again on each ConfigurationChanged event. It rereads the
        /// settings, updates the base transfer path when the first entry's TransferPath changes,
        /// then loads the registered systems and runs the import-user, API and operation-plugin
        /// checks in that order. Each check has its own try block, so one failing check does not
        /// stop the others.
        /// </summary>
        private void _settingsHelper_ConfigurationChanged(object sender, EventArgs e)
        {
            try
            {
                if (_settingsHelper != null)
                {
                    // If ReadSettings throws, the assignment does not happen and the previous
                    // _settings stays in effect, with the error logged by the outer catch.
                    _settings = _settingsHelper.ReadSettings();
                    if (_settings != null)
                    {
                        // Only the first settings entry decides the base path; for example,
                        // TransferPath D:\Transfer\Sys1 gives D:\Transfer, and the paths of other
                        // entries are not checked here.
                        string basePath = _settings.SystemSettings?.FirstOrDefault()?.TransferPath;
                        // An unchanged path skips this block, so the helper is recreated only on a
                        // real change; a path that does not exist keeps the previous base path and
                        // helper.
                        if (_baseTransferPath != basePath && !string.IsNullOrEmpty(basePath))
                        {
                            if (Directory.Exists(basePath))
                            {
                                if (Directory.GetParent(basePath).Exists)
                                {
                                    _baseTransferPath = Directory.GetParent(basePath).FullName;
                                    _apiSettingsHelper = new DmsNetApiConnectionsHelper(_baseTransferPath);
                                    ServiceExtensionPluginHost.Log.Info("Found transfer base path [" + _baseTransferPath + "]");
                                }
                                else
                                {
                                    ServiceExtensionPluginHost.Log.Error("Transfer base path could not be defined.");
                                }
                            }
                            else
                            {
                                ServiceExtensionPluginHost.Log.Error("Error while checking dms.net tramsfer path for Ivoris. [" + basePath + "] does not exist.");
                            }
                        }

                        IList<dtoRegisteredsystems> registeredSystems = null;
                        try
                        {
                            registeredSystems = LoadRegisteredSystems();
                        }
                        catch (Exception lregsysex)
                        {
                            ServiceExtensionPluginHost.Log.Error("Could not get registered system configurations. Details:", lregsysex);
                        }
                        // The checks need at least one registered system; an empty or absent list
                        // only logs an error, and no provisioning happens on that reload.
                        if (registeredSystems != null && registeredSystems.Count > 0)
                        {
                            try
                            {
                                CheckForBatchImportUser(registeredSystems);
                            }
                            catch (Exception c4bex)
                            {
                                ServiceExtensionPluginHost.Log.Error("Error while checking dms.net Batchimportuser settings for Ivoris. Details:", c4bex);
                            }
                            try
                            {
                                CheckForApiSettings(registeredSystems);
                            }
                            catch (Exception c4aex)
                            {
                                ServiceExtensionPluginHost.Log.Error("Error while checking dms.net API settings for Ivoris. Details:", c4aex);
                            }
                            try
                            {
                                CheckForOperationPluginConfigurations(registeredSystems);
                            }
                            catch (Exception c4opcex)
                            {
                                ServiceExtensionPluginHost.Log.Error("Error while checking dms.net operation plugin configurations. Details:", c4opcex);
                            }
                        }
                        else
                        {
                            ServiceExtensionPluginHost.Log.Error("There are no registered system configurations for dm.net interface configuration.");
                        }
                    }
                    else
                    {
                        ServiceExtensionPluginHost.Log.Warn("Could not read ivoris settingsfile.");
                    }
                }
            }
            catch (Exception generalEx)
            {
                // Catching everything here keeps exceptions from reaching the settings helper that
                // raised the event and from escaping Init on the first load.
                ServiceExtensionPluginHost.Log.Error("Error while updating or applying dms.net inface settings for ivoris. Details:", generalEx);
            }
        }

        public void UnInit()
        {
        }
    }
}
