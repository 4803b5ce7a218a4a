/*
 * Checks how an old settings XML is carried over onto a freshly built default settings object. The
 * default mapping list keeps exactly the default template ids. A stored entry with a known id
 * brings only its Activated flag and keeps the default description, and an unknown id such as 9999
 * is dropped. Custom mappings, server, port, database name and transfer path come from the file,
 * while the database instance, absent there, keeps its default. A missing file gives
 * ApplicationException.
 */
using System;
using System.IO;
using System.Linq;
using dms.net.ivoris.Common.OldSettings;
using dms.net.ivoris.Common.Settings;
using Xunit;

namespace dms.net.ivoris.Common.Tests
{
    public class OldCKSettingsHelperTests : TempFolder
    {
        [Fact]
        public void ReadSettings_CarriesOldFileOverOntoFreshDefaults()
        {
            // The first default id is read at run time, so the test follows whatever defaults the
            // settings class builds.
            int first = new clsSettings().DefaultMappings[0].TemplateId;
            string file = Path.Combine(Folder, "old.settings.xml");
            File.WriteAllText(file,
                "<clsSettings><DefaultMappings>" +
                "<CKImportMapping><TemplateId>" + first + "</TemplateId><Description>old</Description><Activated>false</Activated></CKImportMapping>" +
                "<CKImportMapping><TemplateId>9999</TemplateId><Activated>true</Activated></CKImportMapping>" +
                "</DefaultMappings><CustomMappings>" +
                "<CKImportMapping><TemplateId>100</TemplateId><DocType>Eigen</DocType></CKImportMapping>" +
                "</CustomMappings><DmsNetServer>dmsserver</DmsNetServer><DmsNetPort>8080</DmsNetPort>" +
                "<CKDbName>Praxis</CKDbName><CKTransferPath>D:\\Transfer</CKTransferPath></clsSettings>");

            clsSettings settings = OldCKSettingsHelper.ReadSettings(file);

            clsSettings defaults = new clsSettings();
            Assert.Equal(defaults.DefaultMappings.Select(m => m.TemplateId), settings.DefaultMappings.Select(m => m.TemplateId));
            CKImportMapping carried = settings.DefaultMappings.Single(m => m.TemplateId == first);
            Assert.False(carried.Activated);
            Assert.Equal(defaults.DefaultMappings[0].Description, carried.Description);
            // The other defaults are absent from the file and are expected to stay activated.
            Assert.All(settings.DefaultMappings.Skip(1), m => Assert.True(m.Activated));
            Assert.Equal("Eigen", settings.CustomMappings.Single().DocType);
            Assert.Equal("dmsserver", settings.DmsNetServer);
            Assert.Equal(8080, settings.DmsNetPort);
            Assert.Equal("Praxis", settings.CKDbName);
            Assert.Equal("D:\\Transfer", settings.CKTransferPath);
            Assert.Equal(".\\CKTWHEALTH", settings.CKDbInstance);
        }

        [Fact]
        public void ReadSettings_MissingFile_ThrowsApplicationException()
        {
            Assert.Throws<ApplicationException>(() => OldCKSettingsHelper.ReadSettings(Path.Combine(Folder, "none.xml")));
        }
    }
}
