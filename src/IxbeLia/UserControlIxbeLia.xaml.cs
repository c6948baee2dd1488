/*
 * A WPF control that imports an XML file of communication objects into the device parameters of an
 * open KNX ETS project. The load button drives the whole import. It validates the file, then takes
 * a snapshot of the objects and parameters already in the project. It resolves group-address
 * conflicts with the user, enables the object slots and writes each object's parameters and flags.
 * Finally it disables the slots the file does not use. All reads and writes go through the shared
 * `Conn` instance passed to the constructor. The `d_xmlImported` flag ties the steps together,
 * because object counts are only read back while it is set.
 */
namespace IxbeLia
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.Linq;
    using System.Threading;
    using System.Windows.Controls;
    using System.Windows;

    using Knx.Ets.Sdk;
    using Knx.Ets.Sdk.MasterData;
    using Knx.Ets.Sdk.Project;

    using Microsoft.Win32;

    using Tools;
    using XmlReader;

    using Ets;
    using Ets.definitions;

    /// <summary>
    /// Interaction logic for UserControlIxbeLia.xaml
    /// </summary>
    public partial class UserControlIxbeLia : UserControl
    {
        #region public members

        public CultureInfo PresentationLanguage { get; private set; }

        public CultureInfo ProductLanguage { get; private set; }

        #endregion public members

        #region debug

        /// <summary>
        /// Marked `Conditional("DEBUG")`, so in release builds every call to it is removed along
        /// with the evaluation of its arguments.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugLogger(string FormatString, params object[] args)
        {
        }

        /// <summary>
        /// Because the call is dropped in non-DEBUG builds, the caller's `Timestamp` variable is
        /// left unchanged there.
        /// </summary>
        [Conditional("DEBUG")]
        public static void DebugLogFunctionStart(ref DateTimeOffset Timestamp)
        {
            Timestamp = DateTimeOffset.Now;
        }

        [Conditional("DEBUG")]
        public static void DebugLogFunctionEnd(DateTimeOffset oldTimestamp)
        {
        }

        #endregion debug

        /// <summary>
        /// Marker returned by `GetLanguageTxt` when no text parameter exists. Callers compare
        /// against it to keep a built-in default.
        /// </summary>
        private string notdef = "---not defined---";

        private IEnumerable<Device> devices;
        private Device ActualDevice;

        Conn EtsConnection;

        /// <summary>
        /// The devices come from the ETS project. The first device's third-level parent supplies
        /// both languages. The presentation language becomes the culture of the current thread,
        /// which affects later number formatting such as `String.Format` in `ErrMaxNumberOfObj`.
        /// </summary>
        public UserControlIxbeLia(IEnumerable<Device> devices, Conn EtsConnection)
        {
            this.devices = devices;

            if (this.devices.Count() > 0)
            {
                this.PresentationLanguage = this.devices.ToList()[0].Parent.Parent.Parent.PresentationLanguage;
                this.ProductLanguage = this.devices.ToList()[0].Parent.Parent.Parent.ProductLanguage;
                Thread thread = Thread.CurrentThread;
                thread.CurrentCulture = this.PresentationLanguage;
            }

            this.EtsConnection = EtsConnection;

            // The generated controls must exist before `ctor_partial` touches `tbVersion`.
            this.InitializeComponent();
            ctor_partial();
            // After these two checks, `ActualDevice` is always the first device in the sequence,
            // whatever `ctor_partial` left in it.
            if (this.ActualDevice == null)
            {
              this.ActualDevice = this.devices.ToList()[0];
            }
            if (this.ActualDevice != this.devices.ToList()[0])
            {
                this.ActualDevice = this.devices.ToList()[0];
            }
        }

        private void ctor_partial()
        {
            this.tbVersion.ToolTip = null;
            this.tbVersion.Text = Tools.Version.CVersion.AssemblyVersion;
        }

        private void DebugOut()
        {
        }

        #region debug

        public void DebugLogDatapoints(string p)
        {
        }

        #endregion debug

        private void UserCtrlCodeSys_Loaded(object sender, RoutedEventArgs e)
        {
            SetLanguageTxt();
        }

        private void SetLanguageTxt()
        {
            this.btLoad.Content = GetLanguageTxt("LNG_Loadconf");
        }

        /// <summary>
        /// Returns the trailing number of an underscore-separated name. For example,
        /// "objectSetting_knxType_12" gives 12. For "d_xmlImported", the last part "xmlImported"
        /// fails conversion, so the result is 0.
        /// </summary>
        private int GetParaNumber(string PropertyName)
        {
            List<string> ls = PropertyName.Split('_').ToList();
            string s = ls.Last();
            int i = 0;
            try
            {
                i = Convert.ToInt32(s);
            }
            catch (Exception)
            {
                // no Number for select Parameter;
            }
            return i;
        }

        /// <summary>
        /// Runs the whole import. The button stays disabled until `finally`, which also closes both
        /// progress windows on every exit path, including an early `return`.
        /// </summary>
        private void btLoad_Click(object sender, RoutedEventArgs e)
        {
            var pb = new CWinProgressBarData();
            var pb2 = new CWinProgressBarData();

            try
            {
                this.btLoad.IsEnabled = false;

                var dlg = new OpenFileDialog();

                // Built-in filter, replaced by the localized one only when the parameter
                // "LNG_ConfFileExtensionFilter" exists.
                dlg.Filter = "Configuration Files|*.xml|all|*.*";
                string s = GetLanguageTxt("LNG_ConfFileExtensionFilter");
                if (s != notdef)
                {
                    dlg.Filter = s;
                }

                string DataPointFile = "C:\\Users\\jdoe\\Documents\\Visual Studio 2013\\Projects\\" +
                                        "IxbeLia\\DataPointDef\\Test.xml";

                // Cancelling the dialog ends the import before anything is read or written.
                if (dlg.ShowDialog() == true)
                {
                    DataPointFile = dlg.FileName;
                }
                else
                {
                    return;
                }

                // read datapoint file
                CODESYS_ETS_Export dbDefs = global::Tools.CXmlBase<CODESYS_ETS_Export>.Read(DataPointFile);
                // Duplicate channel numbers or identifiers stop the import before any project data
                // changes.
                if (FileError(dbDefs))
                {
                    return;
                }

                // read datapoint objects
                List<EtsObjectSet> parasFromXml = new List<EtsObjectSet>();
                foreach (var cob in dbDefs.CommunicationObject_List)
                {
                    // The ETS object number is the file's channel number shifted by
                    // `CONST.ObjNumberCorrection`. `DisableNotusedObj` and `CopyParameters` use
                    // this shifted number.
                    parasFromXml.Add(new EtsObjectSet(Convert.ToUInt32(cob.ChannelNumber) + CONST.ObjNumberCorrection, cob, EtsConnection));
                }

                // This progress bar is passed by reference to `SetObjectSetInEts`, which advances
                // it once per imported object.
                pb.max = dbDefs.CommunicationObject_List.Count;

                pb.Process();

                string pbTitle = GetLanguageTxt("LNG_Import");

                pb.Title = pbTitle;
                pb.Show();
                pb.IncreaseProgress(1, true);

                // read existent uuid
                List<UuidEtsObj> ExistUuid = GetExistUuid();
                List<CopyParas> ExistCopyParas = GetExistCopyParas(ExistUuid, pb2);


                // A false result means the user declined a confirmation, so nothing further is
                // written.
                if (checkGrpAddr(ExistUuid, parasFromXml))
                {
                    // enable IXMEBEX
                    SetDCAenabled();

                    // meta data
                    SetMetaData2EtsPara(dbDefs.MetaData_);

                    // Calculate number of Objects, set in Ets, 0 = Error
                    uint maxObj = SetNumberOfObjects(parasFromXml);

                    // Zero signals either a missing count parameter or a count above the allowed
                    // maximum; the error dialog has already been shown in the latter case.
                    if (maxObj > 0)
                    {
                        // enable all objects
                        EnableAll(maxObj, parasFromXml);
                        // load from xml
                        SetObjectSetInEts(ExistUuid, ExistCopyParas, parasFromXml, ref pb);
                        // disable ets objects
                        DisableNotusedObj(maxObj, parasFromXml);
                    }
                }
            }
            catch (Exception ex)
            {
                string s = "";

                // Collects the message of the exception and of every inner exception, one per
                // line. An outer "A" wrapping an inner "B" gives "A\nB\n".
                while (ex != null)
                {
                    s = s + ex.Message + "\n";
                    ex = ex.InnerException;
                }

                MessageBox.Show(GetLanguageTxt("LNG_MsgBox_ConfFile") + "\n\n" + s,
                    GetLanguageTxt("LNG_MsgBox_ConfFileTitle"));
            }
            finally
            {
                pb.Close(true);
                pb2.Close(true);

                this.btLoad.IsEnabled = true;
            }

        }

        /// <summary>
        /// Returns true if the file has a repeated channel number or a repeated identifier. Both
        /// checks always run, so the user can see two message boxes.
        /// </summary>
        private bool FileError(CODESYS_ETS_Export dbDefs)
        {
            bool ret = false;

            // check for dublicate object numbers
            var dblChannelNumber = dbDefs.CommunicationObject_List.
                GroupBy(x => x.ChannelNumber).
                SelectMany(grp => grp.Skip(1)).ToList();

            if (dblChannelNumber.Count > 0)
            {
                MessageBox.Show(GetLanguageTxt("LNG_MsgBox_ObjNr") + "\n\t" + dblChannelNumber[0].ChannelNumber, GetLanguageTxt("LNG_MsgBox_ObjNrTitle"));
                ret = true;
            }

            // check for dublicate UUID's
            var dblIdentifier = dbDefs.CommunicationObject_List.
                GroupBy(x => x.Identifier).
                SelectMany(grp => grp.Skip(1)).ToList();

            if (dblIdentifier.Count > 0)
            {
                MessageBox.Show(GetLanguageTxt("LNG_MsgBox_Uuid") + "\n\t" + dblIdentifier[0].Identifier, GetLanguageTxt("LNG_MsgBox_UuidTitle"));
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// Builds one `CopyParas` per existing object, in the same order as `ExistUuid`. Each is
        /// read from the project under the object's current number.
        /// </summary>
        private List<CopyParas> GetExistCopyParas(List<UuidEtsObj> ExistUuid, CWinProgressBarData pb)
        {
            List<CopyParas> ccopyParas = new List<CopyParas>();
            // A count of at least 1 keeps the bar's maximum above zero when the project has no
            // imported objects yet.
            pb.max = (ExistUuid.Count == 0) ? 1 : ExistUuid.Count;

            pb.Process();

            string pbTitle = GetLanguageTxt("LNG_ImportRead2");

            pb.Title = pbTitle;
            pb.Show();
            pb.IncreaseProgress(1, true);

            foreach (var x in ExistUuid)
            {
                var cp = new CopyParas();
                cp.GetFromEts(EtsConnection, x.EtsObj.Number);
                ccopyParas.Add(cp);
                pb.IncreaseProgress(1, false);
            }

            pb.Close(true);

            return ccopyParas;
        }

        /// <summary>
        /// Copies the six metadata fields into text parameters with fixed names. A null `MetaData`
        /// leaves all of them untouched.
        /// </summary>
        private void SetMetaData2EtsPara(MetaData metaData)
        {
            if (metaData != null)
            {
                ParaInstRefTxtSize pirRef = new ParaInstRefTxtSize(EtsConnection, "metadata_description");
                if (pirRef != null)
                {
                    pirRef.Value = metaData.Description;
                }
                pirRef = new ParaInstRefTxtSize(EtsConnection, "metadata_dateTime");
                if (pirRef != null)
                {
                    pirRef.Value = metaData.DateTime;
                }
                pirRef = new ParaInstRefTxtSize(EtsConnection, "metadata_identification");
                if (pirRef != null)
                {
                    pirRef.Value = metaData.Identification;
                }
                pirRef = new ParaInstRefTxtSize(EtsConnection, "metadata_version");
                if (pirRef != null)
                {
                    pirRef.Value = metaData.Version;
                }
                pirRef = new ParaInstRefTxtSize(EtsConnection, "metadata_version_text");
                if (pirRef != null)
                {
                    pirRef.Value = metaData.VersionTxt;
                }
                pirRef = new ParaInstRefTxtSize(EtsConnection, "metadata_name");
                if (pirRef != null)
                {
                    pirRef.Value = metaData.Name;
                }
            }
        }

        /// <summary>
        /// Looks up a parameter by the given id and returns its text with escape sequences
        /// replaced. If the parameter or its reference is missing, it returns `notdef`, which
        /// callers may test for.
        /// </summary>
        private string GetLanguageTxt(string lng_id)
        {
            string ret = notdef;

            ParameterInstanceRef pir = EtsConnection.GetParaByName(lng_id);
            if (pir != null && pir.ParameterRef != null)
            {
                ret = CONST.ReplaceEscapeSequences(pir.ParameterRef.Text);
            }

            return ret;
        }

        /// <summary>
        /// For each slot from 1 to `maxObj` that has an enable parameter, clears the enable and
        /// type parameters when no imported set has that object number. Otherwise it sets the
        /// enable parameter to 1. Slots without an enable parameter are skipped.
        /// </summary>
        private void DisableNotusedObj(uint maxObj,
            List<EtsObjectSet> parasFromXml)
        {
            ParameterInstanceRef paraRef;
            for (uint i = 1; i <= maxObj; i++)
            {
                paraRef = EtsConnection.GetParaByName("d_enableObject_", i);
                if (paraRef != null)
                {
                    // `SingleOrDefault` relies on object numbers being unique, which `FileError`
                    // ensures by rejecting duplicate channel numbers.
                    if (parasFromXml.SingleOrDefault(x => x.ObjectNumber == i) == null)
                    {
                        paraRef.Value = 0;

                        paraRef = EtsConnection.GetParaByName("objectSetting_knxType_", i);
                        if (paraRef != null)
                        {
                            paraRef.Value = 0;
                        }
                    }
                    else
                    {
                        paraRef.Value = 1;
                    }
                }
            }
        }

        /// <summary>
        /// Sets the enable and type parameters of slots 1 to `maxObj` to 1, with its own progress
        /// window. Unused slots are switched off again later by `DisableNotusedObj`.
        /// </summary>
        private void EnableAll(uint maxObj, List<EtsObjectSet> parasFromXml)
        {
            var pb = new CWinProgressBarData();

            pb.max = maxObj;
            pb.Process();

            string pbTitle = GetLanguageTxt("LNG_ImportInit");

            pb.Title = pbTitle;
            pb.Show();

            for (uint i = 1; i <= maxObj; i++)
            {
                ParameterInstanceRef paraRef = EtsConnection.GetParaByName("d_enableObject_", i);
                if (paraRef != null)
                {
                    paraRef.Value = 1;

                    paraRef = EtsConnection.GetParaByName("objectSetting_knxType_", i);
                    if (paraRef != null)
                    {
                        paraRef.Value = 1;
                    }
                }
                pb.IncreaseProgress(1, false);
            }

            pb.Close(true);
        }

        /// <summary>
        /// Marks the device as having an imported configuration. `GetDCAenabled` reads the same
        /// flag and returns false if the parameter does not exist.
        /// </summary>
        private void SetDCAenabled()
        {
            ParameterInstanceRef paraRef = EtsConnection.GetParaByName("d_xmlImported");
            if (paraRef != null)
            {
                paraRef.Value = true;
            }
        }
        private bool GetDCAenabled()
        {
            bool ret = false;
            ParameterInstanceRef paraRef = EtsConnection.GetParaByName("d_xmlImported");
            if (paraRef != null)
            {
                ret = Convert.ToBoolean(paraRef.Value);
            }
            return ret;
        }

        /// <summary>
        /// Returns false if the user cancels. If no earlier import is flagged, the user must first
        /// agree to discard manual settings. Then every existing object is compared with the file
        /// by UUID.
        /// </summary>
        private bool checkGrpAddr(List<UuidEtsObj> ExistUuid, List<EtsObjectSet> parasFromXml)
        {
            bool ret = true;
            string message = "";

            if (!GetDCAenabled())
            {
                if (MessageBox.Show(GetLanguageTxt("LNG_MsgBox_DeleteManualSettings"), GetLanguageTxt("LNG_MsgBox_DeleteManualSettingsTitle"), MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    return false;
                }
            }
            List<UuidEtsObj> llUuidEtsObj = new List<UuidEtsObj>();

            foreach (var eo in ExistUuid)
            {
                var x = parasFromXml.SingleOrDefault(x0 => x0.uuid.Value == eo.Uuid);

                // Objects missing from the file are only listed in the message. Their group
                // addresses are not cleared here.
                if (x == null)
                {
                    // Objekt int Ets nicht in Textdatei
                    message = groupAdrMsg(message, eo.EtsObj);
                }
                else
                {
                    // An object found in the file whose group addresses exist but whose datapoint
                    // types do not include the new main type is queued. Its addresses are cleared
                    // only if the user agrees.
                    if (eo.EtsObj.Connectors.Count > 0 && !IsTypeIn(eo.EtsObj.DatapointTypes, x.knxTypeMain))
                    {
                        // Gruppenadressen vorhanden und Datentype ist unterschiedlich
                        // >> Nachfrage und Löschen
                        message = message + "\n" + GetLanguageTxt("LNG_Msg_DiffTypes");
                        message = groupAdrMsg(message, eo.EtsObj);
                        llUuidEtsObj.Add(eo);
                    }
                }
            }

            // With no conflicts the message stays empty, so no question is asked and the import
            // proceeds.
            if (message != "")
            {
                if (MessageBox.Show(GetLanguageTxt("LNG_MsgBox_DeleteGroupAddresses") + "\n  " + message, GetLanguageTxt("LNG_MsgBox_DeleteGroupAddressesTitle"), MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    ret = false;
                    // Abgebrochen >> nichts löschen
                }
                else
                {
                    // Löschen der zu löschenden Gruppenadressen
                    foreach (var eo in llUuidEtsObj)
                    {
                        eo.EtsObj.Connectors.Clear();
                    }
                    // OK >> löschen
                }
            }

            return ret;
        }

        /// <summary>
        /// Appends the object's text and its group addresses, each prefixed by a tab. Text "Temp"
        /// with two addresses gives "\nTemp\n\t&lt;addr1&gt;\t&lt;addr2&gt;". Objects without
        /// addresses leave the message unchanged.
        /// </summary>
        private string groupAdrMsg(string msg, EtsObj etsObj)
        {
            if (etsObj.Connectors != null)
            {
                if (etsObj.Connectors.Count > 0)
                {
                    msg = msg + "\n" + etsObj.Text + "\n";
                    foreach (GroupAddress ga in etsObj.Connectors)
                    {
                        msg = msg + "\t" + ga.AddressValue.ToString();
                    }
                }
            }
            return msg;
        }

        /// <summary>
        /// Subtypes are compared by their parent type's number. The first match returns true, and
        /// an empty list returns false.
        /// </summary>
        private bool IsTypeIn(List<DomObject> list, int knxTypeMain)
        {
            bool ret = false;

            DatapointType dt = null;
            foreach (var v in list)
            {
                if (v is DatapointType)
                {
                    dt = v as DatapointType;
                }
                if (v is DatapointSubtype)
                {
                    dt = (v as DatapointSubtype).Parent;
                }

                if (dt.Number == knxTypeMain)
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }

        /// <summary>
        /// Pairs each stored UUID parameter with its communication object, for slots 1 to
        /// `d_numberOfObjects`. Slots without either are skipped. Without a previous import the
        /// count is 0 and the list is empty.
        /// </summary>
        private List<UuidEtsObj> GetExistUuid()
        {
            long maxObj = GetNumberOfObjects();
            List<UuidEtsObj> ret = new List<UuidEtsObj>();

            var pb = new CWinProgressBarData();
            pb.max = (maxObj == 0) ? 1 : maxObj;

            pb.Process();

            string pbTitle = GetLanguageTxt("LNG_ImportRead1");

            pb.Title = pbTitle;
            pb.Show();
            pb.IncreaseProgress(1, true);

            // NumberOfObjects
            ParameterInstanceRef uuidRef = null;
            ComObjectInstanceRef cIr = null;
            for (uint i = 1; i <= maxObj; i++)
            {
                uuidRef = EtsConnection.GetParaByName("d_uuid_", i);
                if (uuidRef != null)
                {
                    cIr = EtsConnection.GetObjByNumber(i);
                    if (cIr != null)
                    {
                        string uuid = (string)uuidRef.Value;
                        ret.Add(new UuidEtsObj(uuid, cIr));
                    }
                }
                pb.IncreaseProgress(1, false);
            }
            pb.Close(true);

            return ret;
        }

        /// <summary>
        /// Reads the device's upper limit on objects, but only while "d_xmlImported" is set;
        /// otherwise it returns 0.
        /// </summary>
        private long GetMaxNumberOfObjects()
        {
            long ret = 0;

            if (GetDCAenabled())
            {
                ParameterInstanceRef pirRef = EtsConnection.GetParaByName("dummy_AnzahlObjekte");
                if (pirRef != null)
                {
                    ret = (long)(pirRef.Value);
                }
            }
            return ret;
        }

        /// <summary>
        /// Same rule as `GetMaxNumberOfObjects`: the current object count is reported as 0 unless
        /// an import is flagged.
        /// </summary>
        private long GetNumberOfObjects()
        {
            long ret = 0;

            if (GetDCAenabled())
            {
                ParameterInstanceRef pirRef = EtsConnection.GetParaByName("d_numberOfObjects");
                if (pirRef != null)
                {
                    ret = (long)(pirRef.Value);
                }
            }
            return ret;
        }

        /// <summary>
        /// Uses the highest object number rather than the count of objects. Numbers 1, 3 and 7 give
        /// 7, since slots are addressed by number. A value above the maximum shows an error and
        /// returns 0 without writing.
        /// </summary>
        private uint SetNumberOfObjects(List<EtsObjectSet> parasFromXml)
        {
            uint ret = 0;

            ParameterInstanceRef pirRef = EtsConnection.GetParaByName("d_numberOfObjects");
            if (pirRef != null)
            {
                ret = parasFromXml.Select(x => x.ObjectNumber).Max();

                long maxObj = GetMaxNumberOfObjects();
                if (ret > maxObj)
                {
                    ErrMaxNumberOfObj(ret, maxObj);
                    ret= 0;
                }
                else
                {
                    pirRef.Value = ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// The localized text is a format string: {0} receives the requested number and {1} the
        /// allowed maximum.
        /// </summary>
        private void ErrMaxNumberOfObj(uint maxAktuell, long max)
        {
            MessageBox.Show(String.Format(GetLanguageTxt("LNG_MsgBox_NumberOfObj"), maxAktuell, max),
                GetLanguageTxt("LNG_MsgBox_NumberOfObjTitle"));
        }

        /// <summary>
        /// For each imported set, writes its parameters first. It then finds the old object with
        /// the same UUID and takes over its flags and group addresses. Next it moves the saved
        /// parameters from the old object number to the new one, and finally writes the object.
        /// </summary>
        private void SetObjectSetInEts(List<UuidEtsObj> ExistUuid, List<CopyParas> ExistCopyParas,
            List<EtsObjectSet> parasFromXml, ref CWinProgressBarData pb)
        {
            foreach (var x in parasFromXml)
            {
                x.SetAllParasInEts();
                var e = ExistUuid.SingleOrDefault(x0 => x0.Uuid == x.uuid.Value);
                SetEtsObj(x, e);
                if (e != null)
                {
                    var o = CopyParameters(ExistCopyParas, x.ObjectNumber, e.EtsObj.Number);
                    // `o` holds the access type from before the import. When the file changes it,
                    // the flags copied in `SetEtsObj` are replaced by the defaults for the new
                    // access type.
                    if (x.accessType.Value != o.accessType.Value)
                    {
                        x.EtsObj.SetDefaultFlags(x.accessType.Value);
                    }
                }
                EtsConnection.SetObjInEts(x.EtsObj);
                pb.IncreaseProgress(1, false);
            }
        }

        /// <summary>
        /// The datapoint types always come from the file. Priority, the six flags and any group
        /// addresses are taken from the old object only when one exists.
        /// </summary>
        private void SetEtsObj(EtsObjectSet x, UuidEtsObj old)
        {
            x.EtsObj.DatapointTypes = EtsConnection.GetDatapointTypeList((uint)x.knxTypeMain, x.knxTypeSub).ToList();
            if (old != null && old.EtsObj != null)
            {
                x.EtsObj.Priority = old.EtsObj.Priority;
                x.EtsObj.CommunicationFlag = old.EtsObj.CommunicationFlag;
                x.EtsObj.ReadFlag = old.EtsObj.ReadFlag;
                x.EtsObj.ReadOnInitFlag = old.EtsObj.ReadOnInitFlag;
                x.EtsObj.TransmitFlag = old.EtsObj.TransmitFlag;
                x.EtsObj.UpdateFlag = old.EtsObj.UpdateFlag;
                x.EtsObj.WriteFlag = old.EtsObj.WriteFlag;
                if (old.EtsObj.Connectors != null)
                {
                    if (old.EtsObj.Connectors.Count > 0)
                    {
                        x.EtsObj.SetConnectors(old.EtsObj.Connectors);
                    }
                }
            }
        }

        /// <summary>
        /// Enables one object by a name built from its number, then writes its type parameter for
        /// the same number.
        /// </summary>
        private void EnableObj(EtsObjectSet paraset)
        {
            ParameterInstanceRef paraRef = EtsConnection.GetParaByName("d_enableObject_" + paraset.ObjectNumber);
            if (paraRef != null)
            {
                paraRef.Value = 1;
            }
            paraset.knxType.SetParaInEts(EtsConnection, paraset.ObjectNumber);
        }

        /// <summary>
        /// Finds the snapshot taken under the old number `o` and writes it to the new number `n`.
        /// An object moved from 5 to 8 gets the parameters that 5 had. Returns the snapshot, or
        /// null if none matches.
        /// </summary>
        private CopyParas CopyParameters(List<CopyParas> ExistCopyParas, uint n, uint o)
        {
            CopyParas c = ExistCopyParas.SingleOrDefault(x => x.ObjNum == o);
            if (c != null)
            {
                c.SetInEts(EtsConnection, n);
            }
            return c;
        }
    }
}
