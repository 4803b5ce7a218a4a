// Stand-in for the dms.net contract's API requests and responses (stubs/cyravik.Contract): plain data classes.
using System.Collections.Generic;
using cyravik.Contract.Common;
using cyravik.Contract.Dto;
using cyravik.Contract.Plugins.AuthenticationModulePlugin;

namespace cyravik.Contract.Operations.Browsing
{
    public class RegisteredSystems
    {
    }

    public class RegisteredSystemsResponse
    {
        public IList<dtoRegisteredsystems> SystemsList { get; set; }
    }
}

namespace cyravik.Contract.Operations.AuthenticationModule
{
    public class Admin_GetAuthenticationModules
    {
    }

    public class Admin_GetAuthenticationModulesResponse
    {
        public IList<dtoAuthenticationmoduleconfiguration> ResultList { get; set; }
    }

    public class Admin_SetAuthenticationModule
    {
        public dtoAuthenticationmoduleconfiguration AuthenticationModuleConfiguration { get; set; }
        public IList<AuthenticationModuleConfigurationValue> ConfigurationPropertyList { get; set; }
    }

    public class Admin_SetAuthenticationModuleResponse
    {
        public dtoAuthenticationmoduleconfiguration SavedConfiguration { get; set; }
    }
}

namespace cyravik.Contract.Operations.UserManagement
{
    public class GetUsersAndGroupsList
    {
        public int FilterBySystemReferenceId { get; set; }
        public bool IncludeUsers { get; set; }
        public bool IncludeGroups { get; set; }
        public bool IncludeEmptyValue { get; set; }
    }

    public class GetUsersAndGroupsListResponse
    {
        public IList<dtoObjectsBase> ResultList { get; set; }
    }
}

namespace cyravik.Contract.Operations.ObjectFunctions
{
    public class GetObjectProperties
    {
        public enum RequestPurpose { New, Edit }

        public int ObjectId { get; set; }
        public int ObjectTypeId { get; set; }
        public RequestPurpose Purpose { get; set; }
        public int ParentObject { get; set; }
    }

    public class GetObjectPropertiesResponse
    {
        public IList<dvObjectProperty> ObjectPropertyList { get; set; }
    }

    public class SetObjectProperties
    {
        public IList<dvObjectProperty> ObjectPropertyList { get; set; }
    }

    public class SetObjectPropertiesResponse
    {
        public IList<dvObjectProperty> ObjectPropertyList { get; set; }
    }
}

namespace cyravik.Contract.Operations.ImportAdmin
{
    public class ImportAdmin_GetImportUsers
    {
    }

    public class ImportAdmin_GetImportUsersResponse
    {
        public IList<dtoBatchimportusers> UserList { get; set; }
    }

    public class ImportAdmin_SetImportUser
    {
        public dtoBatchimportusers ImportUser { get; set; }
    }

    public class ImportAdmin_SetImportUserResponse
    {
    }
}

namespace cyravik.Contract.Operations.OperationPlugin
{
    public class Admin_GetOperationPluginConfigurations
    {
        public int RegisteredSystem { get; set; }
    }

    public class Admin_GetOperationPluginConfigurationsResponse
    {
        public IList<dtoOperationpluginconfiguration> ResultList { get; set; }
    }

    public class Admin_SetOperationPluginConfiguration
    {
        public dtoOperationpluginconfiguration OperationPluginConfiguration { get; set; }
    }

    public class Admin_SetOperationPluginConfigurationResponse
    {
    }

    public class Admin_DeleteOperationPluginConfiguration
    {
        public List<int> OperationPluginConfigurationId { get; set; }
    }

    public class Admin_DeleteOperationPluginConfigurationResponse
    {
    }
}
