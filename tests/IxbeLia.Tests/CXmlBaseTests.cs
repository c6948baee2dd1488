/*
 * Tests reading and writing the CODESYS ETS export through CXmlBase<CODESYS_ETS_Export>. ReadText
 * puts a string into a temporary file and reads it back. One test checks how each XML element
 * lands in the export's fields and what a missing file gives. Another writes an export and reads
 * it again to check the round trip. The last runs Script.Main and reads the file it leaves in the
 * working directory.
 */
using System;
using System.IO;
using System.Linq;
using IxbeLia.XmlReader;
using Tools;
using Xunit;

namespace IxbeLia.Tests
{
    // CXmlBase keeps the file name in a static field: every test that reads or writes through it stays in this class.
    public class CXmlBaseTests
    {
        /// <summary>
        /// Two objects with different channel numbers, types and directions. Name of the first
        /// carries a CreationType attribute, yet the test expects the plain text "ID_0". There is
        /// no element for a version text, yet VersionTxt is expected to equal Version.
        /// </summary>
        const string Export = @"<?xml version=""1.0"" encoding=""utf-8""?>
<CODESYS_ETS_Export xmlns:xsd=""http://www.w3.org/2001/XMLSchema"" xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"">
  <MetaData>
    <DateTime>2019-01-29T17:17:06.4856542+01:00</DateTime>
    <Description>Aktor</Description>
    <Identification>ID-1</Identification>
    <Name>IxmebexBasisaktor_08fach_OneBitDimming</Name>
    <Version>V01.00.39</Version>
  </MetaData>
  <CommunicationObject>
    <ChannelNumber>0</ChannelNumber>
    <DataPointType><Type>1</Type><SubType>1</SubType></DataPointType>
    <Direction>Input</Direction>
    <Identifier>COMOBJ_aCommunicationObjectWitch[0]</Identifier>
    <Name CreationType=""GROUP_ADDRESS"">ID_0</Name>
    <ObjectFunction>ChangeUserLevelRequest</ObjectFunction>
  </CommunicationObject>
  <CommunicationObject>
    <ChannelNumber>66</ChannelNumber>
    <DataPointType><Type>5</Type><SubType>1</SubType></DataPointType>
    <Direction>Output</Direction>
    <Identifier>COMOBJ_aCommunicationObjectWitch[66]</Identifier>
    <Name>ID_66</Name>
    <ObjectFunction>DPT5_ValueNormalized_0..255_1</ObjectFunction>
  </CommunicationObject>
</CODESYS_ETS_Export>";

        /// <summary>
        /// Overwrites file with Xml and reads it back. The caller owns the file and deletes it.
        /// </summary>
        static CODESYS_ETS_Export ReadText(string Xml, string file)
        {
            File.WriteAllText(file, Xml);
            return CXmlBase<CODESYS_ETS_Export>.Read(file);
        }

        [Fact]
        public void ReadGivesEveryFieldAndAMissingFileAnEmptyExport()
        {
            // GetTempFileName creates an empty file, which ReadText then overwrites.
            string file = Path.GetTempFileName();
            CODESYS_ETS_Export export = ReadText(Export, file);
            // The file is deleted at once, so the same path serves below as a file that does not
            // exist.
            File.Delete(file);

            Assert.True(export.FileExist);
            Assert.Equal("2019-01-29T17:17:06.4856542+01:00", export.MetaData_.DateTime);
            Assert.Equal("Aktor", export.MetaData_.Description);
            Assert.Equal("ID-1", export.MetaData_.Identification);
            Assert.Equal("IxmebexBasisaktor_08fach_OneBitDimming", export.MetaData_.Name);
            Assert.Equal("V01.00.39", export.MetaData_.Version);
            Assert.Equal("V01.00.39", export.MetaData_.VersionTxt);
            Assert.Equal(2, export.CommunicationObject_List.Count);
            CommunicationObject first = export.CommunicationObject_List[0];
            Assert.Equal("0", first.ChannelNumber);
            Assert.Equal("1", first.DataPointType.Type);
            Assert.Equal("1", first.DataPointType.SubType);
            Assert.Equal("Input", first.Direction);
            Assert.Equal("COMOBJ_aCommunicationObjectWitch[0]", first.Identifier);
            Assert.Equal("ID_0", first.Name);
            Assert.Equal("ChangeUserLevelRequest", first.ObjectFunction);
            CommunicationObject second = export.CommunicationObject_List[1];
            Assert.Equal("66", second.ChannelNumber);
            Assert.Equal("5", second.DataPointType.Type);
            Assert.Equal("Output", second.Direction);
            Assert.Equal("ID_66", second.Name);

            // Reading a path that no longer exists gives an export instead of an exception, with
            // FileExist false and MetaData_ and CommunicationObject_List both null. Any caller
            // must check FileExist before touching either.
            CODESYS_ETS_Export missing = CXmlBase<CODESYS_ETS_Export>.Read(file);
            Assert.False(missing.FileExist);
            Assert.Null(missing.MetaData_);
            Assert.Null(missing.CommunicationObject_List);
        }

        [Fact]
        public void WriteThenReadGivesTheSameExport()
        {
            string file = Path.GetTempFileName();
            CODESYS_ETS_Export export = ReadText(Export, file);

            // Write replaces the file's original text, so the second Read sees only what Write
            // produced.
            export.Write(file);
            CODESYS_ETS_Export again = CXmlBase<CODESYS_ETS_Export>.Read(file);
            File.Delete(file);

            // VersionTxt keeps the Version value after the round trip as well.
            Assert.Equal("V01.00.39", again.MetaData_.VersionTxt);
            Assert.Equal(export.MetaData_.DateTime, again.MetaData_.DateTime);
            Assert.Equal(export.MetaData_.Name, again.MetaData_.Name);
            // Joins the fields of each object into one string, so a single Assert.Equal compares
            // both lists element by element and in order. SubType is not part of the joined
            // string.
            Func<CommunicationObject, string> fields = x => x.Identifier + x.ChannelNumber + x.DataPointType.Type + x.Direction + x.Name + x.ObjectFunction;
            Assert.Equal(export.CommunicationObject_List.Select(fields), again.CommunicationObject_List.Select(fields));
        }

        // Script.Main writes 1000 objects for a test file
        [Fact]
        public void ScriptWritesThousandDistinctObjects()
        {
            // Script.Main writes test1k.txt into the working directory. The test wraps its content
            // in a CODESYS_ETS_Export root element before reading it.
            IxbeLia.Tools.Script.Main();
            string file = Path.GetTempFileName();
            CODESYS_ETS_Export export = ReadText("<CODESYS_ETS_Export>" + File.ReadAllText("test1k.txt") + "</CODESYS_ETS_Export>", file);
            File.Delete(file);
            // Both files are removed before any assertion, so a failing assertion leaves nothing
            // behind.
            File.Delete("test1k.txt");

            Assert.Equal(1000, export.CommunicationObject_List.Count);
            // With 1000 objects, 1000 distinct values mean that no two objects share a channel
            // number or an identifier.
            Assert.Equal(1000, export.CommunicationObject_List.Select(x => x.ChannelNumber).Distinct().Count());
            Assert.Equal(1000, export.CommunicationObject_List.Select(x => x.Identifier).Distinct().Count());
        }
    }
}
