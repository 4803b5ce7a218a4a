/*
 * Defines a plain data holder with one settable text property.
 */
namespace dms.net.ivoris.ServiceExtension
{
    public class IvorisUploadInformation
    {
        /// <summary>
        /// Has no initializer, so it is null until assigned.
        /// </summary>
        public string Info { get; set; }
    }
}
