// Stand-in for ETS: the project and the one device that ETS would hand the add-in, with the parameters
// of its application program that the add-in reads and writes, its com objects and the KNX master data.
using System.Collections.Generic;
using System.Globalization;
using Knx.Ets.Sdk.MasterData;
using Knx.Ets.Sdk.Product;
using Knx.Ets.Sdk.Project;

namespace EtsHost
{
    public static class StandInDevice
    {
        public const uint Slots = 4;
        public const long NameSizeInBit = 16 * 8;

        static readonly ParameterType Enumeration = new ParameterType(typeof(uint));
        static readonly ParameterType Number = new ParameterType(typeof(long));
        static readonly ParameterType Float = new ParameterType(typeof(double));
        static readonly ParameterType Text = new ParameterTypeText(255 * 8);

        static readonly Dictionary<string, string> LanguageTexts = new Dictionary<string, string>
        {
            {"LNG_Loadconf", "Konfiguration laden" },
            {"LNG_ConfFileExtensionFilter", "CODESYS ETS Export|*.xml|Alle Dateien|*.*" },
            {"LNG_Import", "Import" },
            {"LNG_ImportRead1", "Vorhandene Objekte lesen" },
            {"LNG_ImportRead2", "Vorhandene Parameter lesen" },
            {"LNG_ImportInit", "Objekte freigeben" },
            {"LNG_Msg_DiffTypes", "Datentyp geändert:" },
            {"LNG_MsgBox_ConfFile", "Die Konfigurationsdatei konnte nicht importiert werden:" },
            {"LNG_MsgBox_ConfFileTitle", "Import" },
            {"LNG_MsgBox_ObjNr", "Kanalnummer doppelt:" },
            {"LNG_MsgBox_ObjNrTitle", "Konfigurationsdatei" },
            {"LNG_MsgBox_Uuid", "Identifier doppelt:" },
            {"LNG_MsgBox_UuidTitle", "Konfigurationsdatei" },
            {"LNG_MsgBox_DeleteManualSettings", "Manuelle Einstellungen werden überschrieben.%CRLF%Fortfahren?" },
            {"LNG_MsgBox_DeleteManualSettingsTitle", "Import" },
            {"LNG_MsgBox_DeleteGroupAddresses", "Diese Gruppenadressen werden gelöscht:" },
            {"LNG_MsgBox_DeleteGroupAddressesTitle", "Gruppenadressen" },
            {"LNG_MsgBox_NumberOfObj", "%0% Objekte benötigt, höchstens %1% möglich." },
            {"LNG_MsgBox_NumberOfObjTitle", "Anzahl Objekte" },
        };

        static readonly string[] MetaDataNames =
        {
            "metadata_description", "metadata_dateTime", "metadata_identification",
            "metadata_version", "metadata_version_text", "metadata_name"
        };

        static readonly Dictionary<string, ParameterType> SlotParameters = new Dictionary<string, ParameterType>
        {
            {"d_NameSet_", new ParameterTypeText(NameSizeInBit) },
            {"d_uuid_", Text },
            {"d_enableObject_", Enumeration },
            {"objectSetting_accessType_", Enumeration },
            {"objectSetting_accessTypeReduced_", Enumeration },
            {"objectSetting_knxType_", Enumeration },
            {"objectSetting_sendCondReduced_", Enumeration },
            {"objectSetting_sendCond_", Enumeration },
            {"objectSetting_sendingDifference_", Float },
            {"d_setEnableCyclic_", Enumeration },
            {"d_setEnableCyclicReduced_", Enumeration },
            {"objectSetting_intervalCyclicSendDisable_", Number },
            {"objectSetting_intervalCyclicSendReducedDisable_", Number },
            {"objectSetting_SecCyclicSendReduced_", Number },
            {"objectSetting_MinCyclicSendReduced_", Number },
            {"objectSetting_SecTimeCyclicSendReduced_", Number },
            {"objectSetting_MinTimeCyclicSendReduced_", Number },
            {"objectSetting_SecCyclicSend_", Number },
            {"objectSetting_MinCyclicSend_", Number },
            {"objectSetting_SecTimeCyclicSend_", Number },
            {"objectSetting_MinTimeCyclicSend_", Number },
        };

        public static Device Make()
        {
            var paras = new List<ParameterInstanceRef>();
            foreach (var txt in LanguageTexts)
            {
                paras.Add(new ParameterInstanceRef(new ParameterRef(txt.Key, txt.Value, new Parameter(Text)), ""));
            }
            foreach (var name in MetaDataNames)
            {
                paras.Add(Para(name, Text, ""));
            }
            paras.Add(Para("d_xmlImported", Enumeration, 0));
            paras.Add(Para("d_numberOfObjects", Number, 0));
            paras.Add(Para("dummy_AnzahlObjekte", Number, Slots));

            var objs = new List<ComObjectInstanceRef>();
            for (uint i = 1; i <= Slots; i++)
            {
                foreach (var p in SlotParameters)
                {
                    paras.Add(Para(p.Key + (i - 1), p.Value, p.Value.ValueType == typeof(string) ? (object)"" : 0));
                }
                objs.Add(new ComObjectInstanceRef(i));
            }

            // master data with DPT 1.001, DPT 5.001, 5.003, 5.004 and DPT 9.001
            var masterData = new KnxMasterData();
            foreach (uint main in new uint[] { 1, 5, 9 })
            {
                var type = new DatapointType(main);
                foreach (uint sub in main == 5 ? new uint[] { 1, 3, 4 } : new uint[] { 1 })
                {
                    new DatapointSubtype(type, sub);
                }
                masterData.DatapointTypes.Add(type);
            }
            var project = new Project(new CultureInfo("de-DE"), new CultureInfo("de-DE"), masterData);
            return new Device(new Line(new Area(project)), paras, objs);
        }

        public static ParameterInstanceRef Para(string Name, ParameterType Type, object Value, bool IsActive = true)
        {
            return new ParameterInstanceRef(new ParameterRef(Name, Name, new Parameter(Type)), Value, IsActive);
        }
    }
}
