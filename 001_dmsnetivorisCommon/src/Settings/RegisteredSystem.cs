/*
 * One registered system's entry: an API key, two numeric IDs and a transfer path. Equals compares
 * all four fields, using value equality for the strings, and GetHashCode uses the same four
 * fields. DmsNetApiConnections relies on this when comparing lists of systems.
 */
namespace dms.net.ivoris.Common.Settings
{
    public class RegisteredSystem
    {
        public string ApiKey { get; set; }
        public int DmsId { get; set; }

        public int IvorisId { get; set; }
        public string TransferPath { get; set; }

        public override bool Equals(object other)
        {
            if (other == null || GetType() != other.GetType())
            {
                // If the object pointed to by 'other' is null or they are not of the same type, return false.
                return false;
            }
            else
            {
                RegisteredSystem otherObj = (RegisteredSystem)other;
                return this.ApiKey == otherObj.ApiKey
                && this.DmsId == otherObj.DmsId
                && this.IvorisId == otherObj.IvorisId
                && this.TransferPath == otherObj.TransferPath;
            }
        }
        /// <summary>
        /// Multiplies 27, the running value and each field's hash in turn, wrapping on overflow. A
        /// null ApiKey or TransferPath throws NullReferenceException here, even though Equals
        /// handles null strings.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 57;

            hashCode = 27 * hashCode * this.ApiKey.GetHashCode();
            hashCode = 27 * hashCode * this.DmsId.GetHashCode();
            hashCode = 27 * hashCode * this.IvorisId.GetHashCode();
            hashCode = 27 * hashCode * this.TransferPath.GetHashCode();
            return hashCode;
        }
    }
}
