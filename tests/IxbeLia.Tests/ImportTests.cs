using System;
using System.Linq;
using EtsHost;
using IxbeLia.Ets;
using IxbeLia.Ets.definitions;
using IxbeLia.XmlReader;
using Knx.Ets.Sdk.MasterData;
using Knx.Ets.Sdk.Product;
using Knx.Ets.Sdk.Project;
using Xunit;

namespace IxbeLia.Tests
{
    public class ImportTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each fact, so every test starts with a
        /// freshly made device and no shared state.
        /// </summary>
        readonly Device device = StandInDevice.Make();
        readonly Conn conn;

        public ImportTests()
        {
            conn = new Conn(device);
        }

        object Value(string Name)
        {
            return conn.GetParaByName(Name).Value;
        }

        /// <summary>
        /// The channel number is ObjNumber less CONST.ObjNumberCorrection. The identifier is
        /// "uuid-" plus ObjNumber, which the d_uuid_ assertions compare against.
        /// </summary>
        EtsObjectSet ObjectSet(uint ObjNumber, string Type, string SubType, string Direction, string Name = "Dimmwert")
        {
            var cob = new CommunicationObject
            {
                ChannelNumber = (ObjNumber - CONST.ObjNumberCorrection).ToString(),
                DataPointType = new DataPointType { Type = Type, SubType = SubType },
                Direction = Direction,
                Identifier = "uuid-" + ObjNumber,
                Name = Name,
                ObjectFunction = "Helligkeit"
            };
            return new EtsObjectSet(ObjNumber, cob, conn);
        }

        // SetObjectSetInEts and SetEtsObj for a new object
        [Fact]
        public void ImportOfAnObjectSetsItsParametersAndComObject()
        {
            // Object 1 gets DPT 1 and a group address before the import. The assertions at the end
            // then show that the import replaced the datapoint type and left no connector.
            ComObjectInstanceRef obj = conn.GetObjByNumber(1);
            DatapointType dpt1 = device.Parent.Parent.Parent.KnxMasterData.DatapointTypes.First(x => x.Number == 1);
            obj.DatapointTypes.AddDatapointTypes(new[] { dpt1 });
            obj.Link(new GroupAddress(2049));

            EtsObjectSet set = ObjectSet(1, "5", "1", "Read", "Dimmwert Wohnzimmer links");
            set.SetAllParasInEts();
            // Main and sub type come from the knxTypeMain and knxTypeSub that SetAllParasInEts
            // derived; the main type is cast to uint for the lookup.
            set.EtsObj.DatapointTypes = conn.GetDatapointTypeList((uint)set.knxTypeMain, set.knxTypeSub).ToList();
            conn.SetObjInEts(set.EtsObj);

            // d_NameSet_ has 16 * 8 bits, so the 25-character name is cut to its first 16
            // characters, "Dimmwert Wohnzim". obj.Text keeps the full name.
            Assert.Equal("Dimmwert Wohnzim", Value("d_NameSet_0"));
            Assert.Equal("uuid-1", Value("d_uuid_0"));
            // 5.1 gives 5 + 1 * 256 = 261, matching the conversion test below.
            Assert.Equal(261u, Value("objectSetting_knxType_0"));
            // Direction "Read" gives access type 1, and the send condition is set to 2.
            Assert.Equal(1u, Value("objectSetting_accessType_0"));
            Assert.Equal(2u, Value("objectSetting_sendCond_0"));
            Assert.Equal("Dimmwert Wohnzimmer links", obj.Text);
            Assert.Equal("Helligkeit", obj.FunctionText);
            // For a Read object, the C, R and T flags are set and W and U are clear.
            Assert.True(obj.CommunicationFlag && obj.ReadFlag && obj.TransmitFlag);
            Assert.False(obj.WriteFlag || obj.UpdateFlag);
            var dpst = (DatapointSubtype)Assert.Single(obj.DatapointTypes);
            Assert.Equal(5u, dpst.Parent.Number);
            Assert.Equal(1u, dpst.Number);
            Assert.Empty(obj.Connectors);
        }

        // an object that moved from slot 2 to slot 3 keeps its settings and group addresses
        [Fact]
        public void ReimportCarriesSettingsAndGroupAddressesToTheNewSlot()
        {
            // Slot parameters end in the object number less one, so "_1" belongs to object 2 and
            // "_2" to object 3. The ints given here are converted by the device to the parameter's
            // type, which is why the assertions compare 3u, 2.5, 1u and 15L.
            conn.GetParaByName("objectSetting_sendCond_1").Value = 3;
            conn.GetParaByName("objectSetting_sendingDifference_1").Value = 2.5;
            conn.GetParaByName("d_setEnableCyclic_1").Value = 1;
            conn.GetParaByName("objectSetting_MinCyclicSend_1").Value = 15;
            // Object 2 has access type 2 and object 3 has access type 1. After the copy, object 3
            // still reads 1, so CopyParas does not carry the access type over.
            conn.GetParaByName("objectSetting_accessType_1").Value = 2;
            conn.GetParaByName("objectSetting_accessType_2").Value = 1;
            var groupAddress = new GroupAddress(4097);
            conn.GetObjByNumber(2).Link(groupAddress);

            // Reads the settings of object 2 and writes them into object 3.
            var copy = new CopyParas();
            copy.GetFromEts(conn, 2);
            copy.SetInEts(conn, 3);
            // Pairs the old identifier with object 2, so its connectors can be handed to the
            // object that takes slot 3.
            var old = new UuidEtsObj("uuid-2", conn.GetObjByNumber(2));
            EtsObjectSet set = ObjectSet(3, "1", "1", "Write");
            set.EtsObj.DatapointTypes = conn.GetDatapointTypeList(1, 1).ToList();
            // The connectors come from object 2, so object 3 ends up linked to that same
            // GroupAddress instance, checked with Assert.Same.
            set.EtsObj.SetConnectors(old.EtsObj.Connectors);
            conn.SetObjInEts(set.EtsObj);

            Assert.Equal(3u, Value("objectSetting_sendCond_2"));
            Assert.Equal(2.5, Value("objectSetting_sendingDifference_2"));
            Assert.Equal(1u, Value("d_setEnableCyclic_2"));
            Assert.Equal(15L, Value("objectSetting_MinCyclicSend_2"));
            Assert.Equal(1u, Value("objectSetting_accessType_2"));
            Assert.Same(groupAddress, Assert.Single(conn.GetObjByNumber(3).Connectors).GroupAddress);
        }

        [Fact]
        public void ConversionsOfDirectionAndDatapointType()
        {
            EtsObjectSet set = ObjectSet(1, "1", "1", "Read");
            // Read, Write and ReadWrite give 1, 2 and 3. Any other text, such as the export's
            // "Input", gives 0.
            Assert.Equal(1u, set.Direction2accessType("Read"));
            Assert.Equal(2u, set.Direction2accessType("Write"));
            Assert.Equal(3u, set.Direction2accessType("ReadWrite"));
            Assert.Equal(0u, set.Direction2accessType("Input"));

            int main, sub;
            // Main plus sub times 256 for 5.1 (261) and 5.4 (1029). For 5.2 and 9.1 the result is
            // the main type alone, with sub set to -1.
            Assert.Equal(261u, set.DataPointType2knxType(new DataPointType { Type = "5", SubType = "1" }, out main, out sub));
            Assert.Equal(Tuple.Create(5, 1), Tuple.Create(main, sub));
            Assert.Equal(1029u, set.DataPointType2knxType(new DataPointType { Type = "5", SubType = "4" }, out main, out sub));
            Assert.Equal(Tuple.Create(5, 4), Tuple.Create(main, sub));
            Assert.Equal(5u, set.DataPointType2knxType(new DataPointType { Type = "5", SubType = "2" }, out main, out sub));
            Assert.Equal(Tuple.Create(5, -1), Tuple.Create(main, sub));
            Assert.Equal(9u, set.DataPointType2knxType(new DataPointType { Type = "9", SubType = "1" }, out main, out sub));
            Assert.Equal(Tuple.Create(9, -1), Tuple.Create(main, sub));
        }

        [Fact]
        public void ErrorPathsOfParameters()
        {
            // Reading the text parameter d_uuid_ of object 1 as a long throws FormatException.
            Assert.Throws<FormatException>(() => new EtsPara<long>("d_uuid_").SetParaInEts(conn, 1));

            // Two parameters named "p", the first inactive. GetParaByName returns the active one,
            // and an unknown name gives null. Area gets no project because this device has no com
            // objects that would need one.
            ParameterInstanceRef active = StandInDevice.Para("p", new ParameterType(typeof(long)), 2);
            var twoParas = new Device(new Line(new Area(null)),
                new[] { StandInDevice.Para("p", new ParameterType(typeof(long)), 1, false), active },
                new ComObjectInstanceRef[0]);
            var twoConn = new Conn(twoParas);
            Assert.Same(active, twoConn.GetParaByName("p"));
            Assert.Null(twoConn.GetParaByName(""));
        }

        [Fact]
        public void EscapeSequencesOfLanguageTexts()
        {
            // %CRLF% becomes \r\n, %TAB% becomes \t and %n% becomes {n}, also when a placeholder
            // repeats. This turns texts such as LNG_MsgBox_NumberOfObj into format strings.
            Assert.Equal("a\r\nb\tc {0} {1} {9} {0}\r\n",
                CONST.ReplaceEscapeSequences("a%CRLF%b%TAB%c %0% %1% %9% %0%%CRLF%"));
        }
    }
}
