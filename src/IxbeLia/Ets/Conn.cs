/*
 * Wraps one ETS project device so the add-in can read its parameter instances and find and rewrite
 * its communication objects. The constructor copies the device's parameter instance refs into
 * paraList once, and name lookups use that copy. Object lookups by number query the device's
 * active com object refs anew on each call. SetObjInEts is the write path: it copies texts,
 * priority and flags onto the matching object, then calls SetConnectors and SetDatapointTypeInETS.
 */
using IxbeLia.Ets.definitions;
using Knx.Ets.Sdk.MasterData;
using Knx.Ets.Sdk.Project;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxbeLia.Ets
{
    public class Conn : IDisposable
    {
        private int hash;
        //properties
        public Device device { get; private set; }
        //per ctor
        private List<ParameterInstanceRef> paraList = null;
        private List<ComObjectInstanceRef> objList = null;

        public Conn(Device device)
        {
            hash = this.GetHashCode();
            this.device = device;
            //den Inhalt der Listen erzeugen
            paraList = new List<ParameterInstanceRef>(device.ParameterInstanceRefs);
            // Refresh has to come after device is assigned, because it reads
            // device.ActiveComObjectInstanceRefs.
            Refresh("Conn ctor");
        }

        #region actions
        //müssen nach change der Verknüpfung in der ETS ausgeführt werden.
        public void Refresh(string Caller = "")
        {
            objList = new List<ComObjectInstanceRef>(device.ActiveComObjectInstanceRefs);
        }
        //actionen

        public ParameterInstanceRef GetParaByName(string paraname)
        {
            // Returns null for a blank name or when nothing matches. If several instances share
            // the name, the first active one wins; if none is active, the first match is returned,
            // so the result can be inactive.
            ParameterInstanceRef paraReference = null;
            if (string.IsNullOrWhiteSpace(paraname)) return paraReference;
            List<ParameterInstanceRef> slist = null;
            if (paraList != null)
                slist = paraList.FindAll(x => x.ParameterRef.Name == paraname);
            if (slist != null && slist.Count > 0)
            {
                List<ParameterInstanceRef> plist = slist.Where(x => x.IsActive).ToList();
                if (plist != null && plist.Count > 0)
                    paraReference = plist[0];
                else
                    paraReference = slist[0];
            }
            return paraReference;
        }
        public ParameterInstanceRef GetParaByName(string paraname, uint objnumber)
        {
            // The one-based objnumber becomes a zero-based suffix: "objectSetting_sendCond_" with
            // objnumber 3 looks up "objectSetting_sendCond_2". Objnumber 0 wraps, in an unchecked
            // context, to the suffix 4294967295.
            return GetParaByName(paraname + (objnumber - 1).ToString());
        }
        /// <summary>
        /// returns the first active ComObjInst with the given number
        /// </summary>
        public ComObjectInstanceRef GetObjByNumber(uint number)
        {
            // Returns null after Dispose has cleared device, or when no active object has that
            // number.
            ComObjectInstanceRef cIr = null;
            if (device != null)
            {
                List<ComObjectInstanceRef> oi = device.ActiveComObjectInstanceRefs.
                Where(obj => obj.Number == number).ToList();
                if (oi.Count > 0)
                    cIr = oi[0];
            }
            return cIr;
        }


        public void Dispose()
        {
            device = null;
            paraList.Clear();
            objList.Clear();
        }
        #region private set ets method
        private void clearDatapointType(ComObjectInstanceRef obj)
        {
            // All entries are gathered first and removed after the loop, so obj.DatapointTypes is
            // not changed while it is being enumerated.
            if (obj.DatapointTypes.Count > 0)
            {
                var deleteDpType = new List<DatapointType>();
                var deleteDpSubType = new List<DatapointSubtype>();
                foreach (var dpt in obj.DatapointTypes)
                {
                    if (dpt is DatapointType) deleteDpType.Add((DatapointType)dpt);
                    if (dpt is DatapointSubtype) deleteDpSubType.Add((DatapointSubtype)dpt);
                }
                obj.DatapointTypes.RemoveDatapointTypes(deleteDpType);
                obj.DatapointTypes.RemoveDatapointSubtypes(deleteDpSubType);
            }
        }

        /// <summary>
        /// Removes every datapoint type and subtype from the active object with EtsObj.Number, then
        /// adds those in EtsObj.DatapointTypes. If that list is empty, the object is left with
        /// none. If no such object exists, nothing changes.
        /// </summary>
        public void SetDatapointTypeInETS(EtsObj EtsObj)
        {
            ComObjectInstanceRef obj = GetObjByNumber(EtsObj.Number);
            if (obj != null)
            {
                clearDatapointType(obj);
                if (EtsObj.DatapointTypes.Count > 0)
                {
                    var addDpType = new List<DatapointType>();
                    var addDpSubType = new List<DatapointSubtype>();
                    foreach (var dpt in EtsObj.DatapointTypes)
                    {
                        if (dpt is DatapointType) addDpType.Add((DatapointType)dpt);
                        if (dpt is DatapointSubtype) addDpSubType.Add((DatapointSubtype)dpt);
                    }
                    obj = GetObjByNumber(EtsObj.Number);
                    obj.DatapointTypes.AddDatapointTypes(addDpType);
                    obj.DatapointTypes.AddDatapointSubTypes(addDpSubType);
                }
            }
        }

        /// <summary>
        /// An unknown object number is ignored silently. Otherwise the six flags are copied before
        /// the links and datapoint types are replaced.
        /// </summary>
        public void SetObjInEts(EtsObj EtsObj)
        {
            ComObjectInstanceRef obj = GetObjByNumber(EtsObj.Number);
            if (obj != null)
            {
                obj.Description = EtsObj.Description;
                obj.Text = EtsObj.Text;
                obj.FunctionText = EtsObj.FunctionText;
                obj.Priority = EtsObj.Priority;
                obj.CommunicationFlag = EtsObj.CommunicationFlag;
                obj.ReadFlag = EtsObj.ReadFlag;
                obj.ReadOnInitFlag = EtsObj.ReadOnInitFlag;
                obj.TransmitFlag = EtsObj.TransmitFlag;
                obj.UpdateFlag = EtsObj.UpdateFlag;
                obj.WriteFlag = EtsObj.WriteFlag;
                SetConnectors(obj, EtsObj.Connectors);
                SetDatapointTypeInETS(EtsObj);
            }
        }

        /// <summary>
        /// Old links are removed before the new ones are added. A null list only unlinks, and a
        /// null obj does nothing.
        /// </summary>
        public void SetConnectors(ComObjectInstanceRef obj, List<GroupAddress> list)
        {
            if (obj != null)
            {
                List<GroupAddress> obsoleteGroupAddr = EtsObj.GetEtsGroupAddresses(obj.Connectors);
                if (obsoleteGroupAddr != null)
                    foreach (var groupAddr in obsoleteGroupAddr)
                    {
                        obj.Unlink(groupAddr);
                    }
                if (list != null)
                    foreach (var groupAddr in list)
                    {
                        obj.Link(groupAddr);
                    }
            }
        }
        #endregion

        public IEnumerable<Knx.Ets.Sdk.DomObject> GetDatapointTypeList(uint MainType, int SubType)
        {
            var list = new List<Knx.Ets.Sdk.DomObject>();
            // Master data is reached through the first com object instance ref, so the device
            // needs at least one.
            KnxMasterData MasterDatapoints = device.ComObjectInstanceRefs[0].Root.KnxMasterData;
            var types = MasterDatapoints.DatapointTypes.Where(x => x.Number == MainType);
            var iTypes = types.OrderBy(type => type.Number);
            foreach (DatapointType type in iTypes)
            {
                // SubType -1 adds the main type itself, and any other value adds that type's
                // subtypes with the same number. For example, MainType 5 with SubType 3 yields
                // subtype 3 of type 5.
                if (SubType == -1) list.Add(type);
                var subtypes = type.DatapointSubtypes.OfType<DatapointSubtype>();
                foreach (DatapointSubtype subtype in subtypes.Where(x => x.Number == SubType).OrderBy(st => st.Number))
                {
                    list.Add(subtype);
                }
            }
            return list;
        }
        #endregion


    }

}
