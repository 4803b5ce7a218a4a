// Stand-in for the dms.net contract's data transfer objects (stubs/cyravik.Contract): plain data classes.
using cyravik.Contract.Configuration.AutoProfiler;

namespace cyravik.Contract.Dto
{
    public class dtoUsersessions
    {
        public int Systemreference { get; set; }
    }

    public class dtoServiceextensionuploadroute
    {
        public string ServiceExtensionName { get; set; }
        public string UploadRoute { get; set; }
        public string CommandText { get; set; }
        public int ScanFileTypes { get; set; }
        public string CommandDescription { get; set; }
        public string CommandTitle { get; set; }
        public BarcodeParserSettings BarcodeSettings { get; set; }
        public int BarcodeObjecttype { get; set; }
        public int BarcodeObjecttypeDefintion { get; set; }
        public string BarcodeFieldName { get; set; }
        public string BarcodeDisplayPathSelector { get; set; }
    }

    public class dtoRegisteredsystems
    {
        public int Systemreferenceid { get; set; }
        public string Systemname { get; set; }
        public int Admingroup { get; set; }
    }

    public class dtoAuthenticationmoduleconfiguration
    {
        public int Configurationid { get; set; }
        public int Systemreference { get; set; }
        public string Authenticationmodulename { get; set; }
        public string Authenticationmoduledescription { get; set; }
        public string Authenticationmoduleclass { get; set; }
        public int Isactive { get; set; }
    }

    public class dtoObjectsBase
    {
        public int Objectid { get; set; }
        public int Systemreference { get; set; }
        public string Name { get; set; }
    }

    public class dtoBatchimportusers
    {
        public int Systemreference { get; set; }
        public string Username { get; set; }
        public string NewPassword { get; set; }
        public bool Allowlogin { get; set; }
        public int Batchimportusertype { get; set; }
    }

    public class dtoOperationpluginconfiguration
    {
        public int Configurationid { get; set; }
        public int Systemreference { get; set; }
        public string Operationpluginclass { get; set; }
        public string Operationpluginname { get; set; }
        public int Isactive { get; set; }
        public int Position { get; set; }
    }
}
