// Stand-in for the dms.net contract's service extension plug-in interfaces (stubs/cyravik.Contract).
using System;
using System.Collections.Generic;
using cyravik.Contract.Common;
using cyravik.Contract.Dto;
using log4net;

namespace cyravik.Contract.Plugins.ServiceExtensionPlugin
{
    /// <summary>What the server loads: Init after the host is set, routes per session, uploads, UnInit.</summary>
    public interface IServiceExtensionPlugin
    {
        IServiceExtensionPluginHost ServiceExtensionPluginHost { get; set; }
        string WorkingFolder { get; }
        void Init();
        IList<dtoServiceextensionuploadroute> GetUploadRoutesForSession(dtoUsersessions userSession);
        void ProcessUpload(string fileName, ServiceExtensionUploadCacheObject uploadObject);
        void UnInit();
    }

    /// <summary>The server as a plug-in sees it: its log and its API, run for a system.</summary>
    public interface IServiceExtensionPluginHost
    {
        ILog Log { get; }
        object RunApiMethod<T>(object request, int systemReference);
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceExtensionPluginInfoAttribute : Attribute
    {
        public string ServiceExtensionPluginClass { get; set; }
        public string ServiceExtensionPluginName { get; set; }
        public string ServiceExtensionPluginDescription { get; set; }
    }

    public class ServiceExtensionUploadCacheObject
    {
        public dtoUsersessions ActiveUserSessionDto { get; set; }
    }
}

namespace cyravik.Contract.Plugins.AuthenticationModulePlugin
{
    public class AuthenticationModuleConfigurationValue : dvObjectProperty
    {
    }
}
