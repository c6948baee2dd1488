// Stand-in for the ETS SDK: the DOM base type, the com object priority and the KNX master data with its datapoint types.
using System.Collections.Generic;

namespace Knx.Ets.Sdk
{
    public class DomObject
    {
    }
}

namespace Knx.Ets.Common.Types.Enumerations
{
    public enum Priority
    {
        Low,
        High,
        Alert
    }
}

namespace Knx.Ets.Sdk.MasterData
{
    public class KnxMasterData
    {
        public List<DatapointType> DatapointTypes = new List<DatapointType>();
    }

    public class DatapointType : DomObject
    {
        public uint Number { get; private set; }
        public List<DatapointSubtype> DatapointSubtypes = new List<DatapointSubtype>();

        public DatapointType(uint Number)
        {
            this.Number = Number;
        }
    }

    public class DatapointSubtype : DomObject
    {
        public uint Number { get; private set; }
        public DatapointType Parent { get; private set; }

        public DatapointSubtype(DatapointType Parent, uint Number)
        {
            this.Parent = Parent;
            this.Number = Number;
            Parent.DatapointSubtypes.Add(this);
        }
    }
}
