/*
 * Represents a PDF URI action, keeping its target in the /URI entry and, when run, opening it
 * through the operating system only for absolute http or https addresses.
 */
namespace GARSALIX.Components.PDFView4NET.Actions {
    public class PDFUriAction : GARSALIX.Components.PDFView4NET.Actions.PDFAction {
        public PDFUriAction() {
            ActionDictionary["/S"] = new GARSALIX.Components.PDFEngine.PDFObjects.PdfName("/URI");
            actionType = GARSALIX.Components.PDFView4NET.PDFActionType.Uri;
        }
        
        /// <summary>
        /// Chains to the parameterless constructor so /S is set before the URI setter runs, which
        /// throws on null.
        /// </summary>
        public PDFUriAction(string uri) : this() {
            this.URI = uri;
        }
        
        internal PDFUriAction(GARSALIX.Components.PDFEngine.PDFObjects.PdfDictionary dictionary) : base(dictionary) {
            actionType = GARSALIX.Components.PDFView4NET.PDFActionType.Uri;
        }
        
        public string URI {
            get {
                return ActionDictionary.GetObjectText("/URI", "");
            }
            
            set {
                if (value == null)  {
                    throw new System.ArgumentNullException("URI", "URI property of a PDFUriAction cannot be null");
                }
                ActionDictionary.SetString("/URI", value);
            }
        }
        
        protected override void ExecuteAction(GARSALIX.Components.PDFView4NET.PDFDocument document, GARSALIX.Components.PDFView4NET.PDFPageView pageView) {
            string uri = this.URI;
            System.Uri parsedUri;
            if (uri.Length > 0 && uri.StartsWith("http")
                && System.Uri.TryCreate(uri, System.UriKind.Absolute, out parsedUri)
                && (parsedUri.Scheme == System.Uri.UriSchemeHttp || parsedUri.Scheme == System.Uri.UriSchemeHttps)) System.Diagnostics.Process.Start(uri);
        }
    }
}
