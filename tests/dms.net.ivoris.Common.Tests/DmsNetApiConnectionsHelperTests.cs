/*
 * Checks that the connections helper writes DmsnetApiConnections.cfg in the given folder. The file
 * holds a 16-character alphanumeric salt, an underscore and Base64 cipher text, without the plain
 * API key, and a fresh helper reads back an equal object. ReadConfiguration gives null before any
 * file exists. A file with no salt part makes it throw ArgumentOutOfRangeException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using dms.net.ivoris.Common.Helper;
using dms.net.ivoris.Common.Settings;
using Xunit;

namespace dms.net.ivoris.Common.Tests
{
    public class DmsNetApiConnectionsHelperTests : TempFolder
    {
        [Fact]
        public void WriteConfiguration_WritesSaltAndCipher_ReadConfigurationGivesEqualCopy()
        {
            DmsNetApiConnectionsHelper helper = new DmsNetApiConnectionsHelper(Folder);
            Assert.Null(helper.ReadConfiguration());

            DmsNetApiConnections connections = new DmsNetApiConnections
            {
                ServerUrl = "https://dms.example/server/services",
                DateEdited = DateTime.Now,
                RegisteredSystems = new List<RegisteredSystem> { new RegisteredSystem { ApiKey = "key1", DmsId = 1, IvorisId = 11, TransferPath = "C:\\Transfer\\1" } }
            };
            helper.WriteConfiguration(connections);

            string fileText = File.ReadAllText(Path.Combine(Folder, "DmsnetApiConnections.cfg"));
            Assert.Matches(new Regex("^[A-Za-z0-9]{16}_[A-Za-z0-9+/=]+$"), fileText);
            Assert.DoesNotContain("key1", fileText);
            // A second helper on the same folder does the reading, so the result must come from
            // the file and not from state kept in the first helper.
            Assert.Equal(connections, new DmsNetApiConnectionsHelper(Folder).ReadConfiguration());
        }

        [Fact]
        public void ReadConfiguration_FileWithoutSalt_PassesTheErrorOn()
        {
            File.WriteAllText(Path.Combine(Folder, "DmsnetApiConnections.cfg"), "nosalt");
            Assert.Throws<ArgumentOutOfRangeException>(() => new DmsNetApiConnectionsHelper(Folder).ReadConfiguration());
        }
    }
}
