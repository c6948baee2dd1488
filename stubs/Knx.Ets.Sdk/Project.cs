// Stand-in for the ETS SDK: a project with its devices, their parameters, com objects and group addresses.
// A test or a host makes them through the public constructors; the stand-in has no parameter-dependent
// visibility, so every com object of a device counts as active.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Knx.Ets.Common.Types.Enumerations;
using Knx.Ets.Sdk.MasterData;
using Knx.Ets.Sdk.Product;

namespace Knx.Ets.Sdk.Project
{
    public class Project
    {
        public CultureInfo PresentationLanguage { get; private set; }
        public CultureInfo ProductLanguage { get; private set; }
        public KnxMasterData KnxMasterData { get; private set; }

        public Project(CultureInfo PresentationLanguage, CultureInfo ProductLanguage, KnxMasterData KnxMasterData)
        {
            this.PresentationLanguage = PresentationLanguage;
            this.ProductLanguage = ProductLanguage;
            this.KnxMasterData = KnxMasterData;
        }
    }

    public class Area
    {
        public Project Parent { get; private set; }

        public Area(Project Parent)
        {
            this.Parent = Parent;
        }
    }

    public class Line
    {
        public Area Parent { get; private set; }

        public Line(Area Parent)
        {
            this.Parent = Parent;
        }
    }

    public class Device
    {
        public Line Parent { get; private set; }
        public List<ParameterInstanceRef> ParameterInstanceRefs { get; private set; }
        public List<ComObjectInstanceRef> ComObjectInstanceRefs { get; private set; }

        public IEnumerable<ComObjectInstanceRef> ActiveComObjectInstanceRefs
        {
            get { return ComObjectInstanceRefs; }
        }

        public Device(Line Parent, IEnumerable<ParameterInstanceRef> ParameterInstanceRefs,
                      IEnumerable<ComObjectInstanceRef> ComObjectInstanceRefs)
        {
            this.Parent = Parent;
            this.ParameterInstanceRefs = ParameterInstanceRefs.ToList();
            this.ComObjectInstanceRefs = ComObjectInstanceRefs.ToList();
            foreach (var obj in this.ComObjectInstanceRefs)
            {
                obj.Device = this;
            }
        }
    }

    public class ParameterInstanceRef
    {
        private object value;

        public ParameterRef ParameterRef { get; private set; }
        public bool IsActive { get; private set; }

        /// <summary>
        /// holds the value in the value type of the parameter's type, a value of another type is converted
        /// </summary>
        public object Value
        {
            get { return value; }
            set { this.value = Convert.ChangeType(value, ParameterRef.Parameter.ParameterType.ValueType, CultureInfo.InvariantCulture); }
        }

        public ParameterInstanceRef(ParameterRef ParameterRef, object Value, bool IsActive = true)
        {
            this.ParameterRef = ParameterRef;
            this.Value = Value;
            this.IsActive = IsActive;
        }
    }

    public class ComObjectInstanceRef
    {
        internal Device Device;

        public uint Number { get; private set; }
        public string Text { get; set; }
        public string Description { get; set; }
        public string FunctionText { get; set; }
        public Priority Priority { get; set; }
        public bool CommunicationFlag { get; set; }
        public bool ReadFlag { get; set; }
        public bool ReadOnInitFlag { get; set; }
        public bool TransmitFlag { get; set; }
        public bool UpdateFlag { get; set; }
        public bool WriteFlag { get; set; }
        public ConnectorCollection Connectors { get; private set; }
        public DatapointTypeCollection DatapointTypes { get; private set; }

        public Project Root
        {
            get { return Device.Parent.Parent.Parent; }
        }

        public ComObjectInstanceRef(uint Number)
        {
            this.Number = Number;
            Connectors = new ConnectorCollection();
            DatapointTypes = new DatapointTypeCollection();
        }

        public void Link(GroupAddress GroupAddress)
        {
            Connectors.Add(new Connector(GroupAddress));
        }

        public void Unlink(GroupAddress GroupAddress)
        {
            Connectors.RemoveAll(x => x.GroupAddress == GroupAddress);
        }
    }

    public class DatapointTypeCollection : List<DomObject>
    {
        public void AddDatapointTypes(IEnumerable<DatapointType> Types)
        {
            AddRange(Types);
        }

        public void AddDatapointSubTypes(IEnumerable<DatapointSubtype> Subtypes)
        {
            AddRange(Subtypes);
        }

        public void RemoveDatapointTypes(IEnumerable<DatapointType> Types)
        {
            RemoveAll(x => Types.Contains(x));
        }

        public void RemoveDatapointSubtypes(IEnumerable<DatapointSubtype> Subtypes)
        {
            RemoveAll(x => Subtypes.Contains(x));
        }
    }

    public class ConnectorCollection : List<Connector>
    {
    }

    public class Connector
    {
        public GroupAddress GroupAddress { get; private set; }

        public Connector(GroupAddress GroupAddress)
        {
            this.GroupAddress = GroupAddress;
        }
    }

    public class GroupAddress
    {
        public int AddressValue { get; private set; }

        public GroupAddress(int AddressValue)
        {
            this.AddressValue = AddressValue;
        }
    }
}
