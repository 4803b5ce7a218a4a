/*
 * Configuration holding the API server URL and its registered systems, read and written as JSON by
 * DmsNetApiConnectionsHelper. Equality covers ServerUrl and the systems list in order. DateEdited
 * is left out of both Equals and GetHashCode, so configurations that differ only in edit time
 * compare equal.
 */
using System;
using System.Collections.Generic;

namespace dms.net.ivoris.Common.Settings
{
    public class DmsNetApiConnections
    {
        public string ServerUrl { get; set; }
        public DateTime DateEdited { get; set; }
        public List<RegisteredSystem> RegisteredSystems { get; set; }

        public override bool Equals(object other)
        {
            if (other == null || GetType() != other.GetType())
            {
                return false;
            }
            else
            {
                DmsNetApiConnections otherObj = (DmsNetApiConnections)other;
                return otherObj.ServerUrl == this.ServerUrl
                && AreListsEqual<RegisteredSystem>(otherObj.RegisteredSystems, this.RegisteredSystems);
            }
        }

        /// <summary>
        /// Each step multiplies the running value by 27 and by one part's hash, wrapping on
        /// overflow in the default unchecked context. A null ServerUrl throws here, although Equals
        /// accepts it.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 57;

            hashCode = 27 * hashCode * this.ServerUrl.GetHashCode();
            if (this.RegisteredSystems != null)
            {
                foreach (RegisteredSystem system in this.RegisteredSystems)
                {
                    hashCode = 27 * hashCode * system.GetHashCode();
                }
            }
            return hashCode;
        }

        /// <summary>
        /// Compares element by element and is order-sensitive, so the same systems in another order
        /// are unequal. Two null lists count as equal, and a null element in list1 throws.
        /// </summary>
        private bool AreListsEqual<T>(List<T> list1, List<T> list2)
        {
            if (list1 == null && list2 == null) return true;
            if (list1 == null || list2 == null) return false;
            if (list1.Count != list2.Count) return false;

            for (int i = 0; i < list1.Count; i++)
            {
                if (!list1[i].Equals(list2[i])) return false;
            }
            return true;
        }
    }
}
