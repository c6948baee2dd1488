/*
 * Turns one CommunicationObject description into the ETS parameter values for a device object
 * number. The constructor maps the direction text to an access type and the datapoint type to a
 * numeric knx type. It also sets fixed defaults for the send parameters and finally creates an
 * EtsObj from this set. SetAllParasInEts writes the eight held parameters through the Conn given
 * at construction.
 */
using System;
using System.Linq;
using IxbeLia.XmlReader;

namespace IxbeLia.Ets.definitions
{
    public class EtsObjectSet
    {
        public uint ObjectNumber;
        public EtsObj EtsObj { get; private set; }
        public EtsPara<string> Name;
        public string ObjectFunction;
        public int knxTypeMain { get; private set; }
        public int knxTypeSub { get; private set; }

        /// <summary>
        /// Null when no Conn is passed; SetAllParasInEts hands it on unchanged.
        /// </summary>
        public Conn EtsConnection { get; private set; }

        public EtsPara<string> uuid;
        public EtsPara<uint> accessType;
        public EtsPara<uint> accessTypeRed;
        public EtsPara<uint> knxType;
        public EtsPara<uint> sendCondReduced;
        public EtsPara<uint> sendCond;
        public EtsPara<double> sendingDifference;

        public EtsObjectSet(uint ObjNumber, string ChannelNumber, DataPointType DataPointType, string Direction, string Identifier, string Name,
                            string ObjectFunction, Conn Conn = null)
        {
            ObjectNumber = ObjNumber;
            EtsConnection = Conn;

            this.Name = new EtsPara<string>("d_NameSet_");
            uuid = new EtsPara<string>("d_uuid_");
            accessType = new EtsPara<uint>("objectSetting_accessType_");
            accessTypeRed = new EtsPara<uint>("objectSetting_accessTypeReduced_");
            knxType = new EtsPara<uint>("objectSetting_knxType_");
            sendCondReduced = new EtsPara<uint>("objectSetting_sendCondReduced_"); sendCondReduced.Value = 1;
            sendCond = new EtsPara<uint>("objectSetting_sendCond_"); sendCond.Value = 2;
            sendingDifference = new EtsPara<double>("objectSetting_sendingDifference_"); sendingDifference.Value = 1;


            // The string parameter Name shadows the field, so this.Name refers to the EtsPara.
            this.Name.Value = Name;
            this.ObjectFunction = ObjectFunction;
            uuid.Value = Identifier;
            accessType.Value = Direction2accessType(Direction);
            // The normal and the reduced access type get the same value derived from Direction.
            accessTypeRed.Value = Direction2accessType(Direction);
            int main, sub;
            knxType.Value = DataPointType2knxType(DataPointType, out main, out sub);
            knxTypeMain = main;
            knxTypeSub = sub;
            // Created last, after every field above has its value, because the EtsObj is given
            // this set.
            EtsObj = new EtsObj(this);
        }

        public EtsObjectSet(uint ObjNumber, CommunicationObject comObj, Conn Conn = null)
            : this(ObjNumber, comObj.ChannelNumber, comObj.DataPointType, comObj.Direction,
                   comObj.Identifier, comObj.Name, comObj.ObjectFunction, Conn)
        {
        }

        #region Convertions

        /// <summary>
        /// Case is ignored. Text containing both "read" and "write", or containing "rw", gives
        /// read-write; otherwise the first character decides between read ("r"), write ("w") and
        /// undefined. For example, "wr" gives write. An empty string throws
        /// InvalidOperationException from First(), and null throws NullReferenceException.
        /// </summary>
        public uint Direction2accessType(string Direction)
        {
            uint accesstype = (uint)AccessType.AT_eUndefined;
            if ((Direction.ToLower().Contains("read") && Direction.ToLower().Contains("write")) || (Direction.ToLower().Contains("rw")))
                accesstype = (uint)AccessType.AT_eReadWrite;
            else if (Direction.ToLower().First() == 'r')
                accesstype = (uint)AccessType.AT_eRead;
            else if (Direction.ToLower().First() == 'w')
                accesstype = (uint)AccessType.AT_eWrite;
            return accesstype;
        }

        /// <summary>
        /// Converts the datapoint type into the knx type parameter value.
        /// For main type 5 with sub type 1, 3 or 4 the value is sub type * 256 + 5.
        /// </summary>
        public uint DataPointType2knxType(DataPointType DataPointType, out int knxTypeMain, out int knxTypeSub)
        {
            uint knxType = 0;
            knxTypeSub = -1;
            knxTypeMain = 0;
            if (knxType == 0)
            {
                knxType = Convert.ToUInt32(DataPointType.Type);
                knxTypeSub = Convert.ToInt32(DataPointType.SubType);

                knxTypeMain = (int)knxType;
                // Main 5 with sub 3 gives 3 * 256 + 5 = 773, and knxTypeSub stays 3. Main 5 with
                // sub 2, or main 9 with sub 1, returns the main number, and knxTypeSub becomes -1.
                // knxTypeMain always keeps the plain main number.
                if ((knxType == 5) && (knxTypeSub > 0))
                    switch (knxTypeSub)
                    {
                        case 1:
                        case 3:
                        case 4: knxType = ((uint)knxTypeSub) * 256 + 5; break;
                        default: knxTypeSub = -1; break;
                    }
                else
                {
                    knxTypeSub = -1;
                }
            }
            return knxType;
        }
        #endregion
        #region eigene
        /// <summary>
        /// Writes to ObjectNumber in this order. A FormatException from any write stops the writes
        /// after it.
        /// </summary>
        public void SetAllParasInEts()
        {
            Name.SetParaInEts(EtsConnection, ObjectNumber);
            uuid.SetParaInEts(EtsConnection, ObjectNumber);
            accessType.SetParaInEts(EtsConnection, ObjectNumber);
            accessTypeRed.SetParaInEts(EtsConnection, ObjectNumber);
            knxType.SetParaInEts(EtsConnection, ObjectNumber);
            sendCondReduced.SetParaInEts(EtsConnection, ObjectNumber);
            sendCond.SetParaInEts(EtsConnection, ObjectNumber);
            sendingDifference.SetParaInEts(EtsConnection, ObjectNumber);
        }
        #endregion
    }
}
