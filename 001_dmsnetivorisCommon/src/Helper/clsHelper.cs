/*
 * Two static utilities: one reads a text resource embedded in this assembly (used for the default
 * mapping XML), and one rewrites loopback URLs to use the machine name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Security.Principal;
namespace dms.net.ivoris.Common.Helper
{
    public class clsHelper
    {
        /// <summary>
        /// The name must be the full manifest name, meaning the namespace path plus the file name.
        /// An unknown name gives a null stream, and the StreamReader constructor then throws
        /// ArgumentNullException.
        /// </summary>
        public static string ReadTextFromResources(string resourceName)
        {
            string text = "";
            Assembly assem = Assembly.GetExecutingAssembly();
            Stream stream = null;
            stream = assem.GetManifestResourceStream(resourceName);
            using (StreamReader sr = new StreamReader(stream))
            {
                text = sr.ReadToEnd();
            }
            return text;
        }


        public static string ReplaceLocalhostWithMachineName(string url)
        {
            try
            {
                Uri uri = new Uri(url);

                System.Net.IPAddress address = null;
                if (uri.Host=="localhost" ||
                    (System.Net.IPAddress.TryParse(uri.Host, out address) && System.Net.IPAddress.IsLoopback(System.Net.IPAddress.Parse(uri.Host)))) 
                {
                    string domainName = System.Environment.MachineName;
                    string tmpDomain=domainName;
                    // IPv6 loop-back replaced with local machine name
                    if (System.Net.IPAddress.TryParse(uri.Host, out address) && System.Net.IPAddress.IsLoopback(address))
                    {
                        tmpDomain = domainName;
                    }
                    //IPv6 link local
                    if (System.Net.IPAddress.TryParse(uri.Host, out address) && address.IsIPv6LinkLocal)
                    {
                        tmpDomain = domainName;
                    }

                    UriBuilder builder = new UriBuilder(uri);
                    builder.Host = tmpDomain;
                    return builder.Uri.ToString();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ungültiger host");
                url = null;
            }
            return url;
        }
       
    }
}
