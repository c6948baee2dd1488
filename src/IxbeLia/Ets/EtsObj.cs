/*
 * Holds one KNX communication object as an editable record: its number, texts, priority, the
 * transmission flags, datapoint types and the group addresses it connects to. It can be filled
 * from an ETS ComObjectInstanceRef, copied from another EtsObj, or built from an EtsObjectSet, in
 * which case the flags come from the access type and not from the project. Connectors_ backs the
 * Connectors property, which outside code can only replace through SetConnectors. Every
 * constructor that assigns the connection goes through the Conn setter, which rejects null.
 */
using Knx.Ets.Sdk.Project;
using Knx.Ets.Common.Types.Enumerations;
using System.Collections.Generic;
using Knx.Ets.Sdk;
using IxbeLia.Ets.definitions;

namespace IxbeLia.Ets
{
    public class EtsObj
    {
        /// <summary>
        /// Backing list for Connectors; the ComObjectInstanceRef constructor writes it directly.
        /// </summary>
        private List<GroupAddress> Connectors_;

        #region Properties

        protected Conn Conn_;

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
        public List<DomObject> DatapointTypes { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Only number and connection are set here; texts, flags and lists keep their defaults
        /// until assigned. The EtsObjectSet constructor runs this first.
        /// </summary>
        public EtsObj(Conn Conn, uint ObjNumber)
        {
            Number = ObjNumber;
            this.Conn = Conn;
        }

        /// <summary>
        /// Neues Objekt mit den Daten eines anderen Objektes
        /// </summary>
        public EtsObj(EtsObj EtsObj)
        {
            // Takes over only the flags, connection, number and connectors. Text, Description,
            // FunctionText, Priority and DatapointTypes of the source are not copied. The
            // connector list is assigned as the same instance, so both objects share one List;
            // SetConnectors makes a copy instead.
            SetFlags(EtsObj);
            this.Conn = EtsObj.Conn;
            this.Number = EtsObj.Number;
            if (EtsObj == null)
                this.Connectors = null;
            else
                this.Connectors = EtsObj.Connectors;
        }

        /// <summary>
        /// Conn is never assigned here, so objects built this way return null from Conn until it is
        /// set.
        /// </summary>
        public EtsObj(ComObjectInstanceRef ComObj)
        {
            Number = ComObj.Number;
            Text = ComObj.Text;
            Description = ComObj.Description;
            FunctionText = ComObj.FunctionText;
            Priority = ComObj.Priority;
            CommunicationFlag = ComObj.CommunicationFlag;
            ReadFlag = ComObj.ReadFlag;
            ReadOnInitFlag = ComObj.ReadOnInitFlag;
            TransmitFlag = ComObj.TransmitFlag;
            UpdateFlag = ComObj.UpdateFlag;
            WriteFlag = ComObj.WriteFlag;
            // Both lists are new, so adding or removing entries here leaves the ComObj collections
            // unchanged.
            DatapointTypes = new List<DomObject>(ComObj.DatapointTypes);
            Connectors_ = GetEtsGroupAddresses(ComObj.Connectors);
        }

        /// <summary>
        /// Contructor für ets4 ohne com object instances
        /// </summary>
        public EtsObj(IxbeLia.Ets.definitions.EtsObjectSet etsObjectSet)
            : this(etsObjectSet.EtsConnection, etsObjectSet.ObjectNumber)
        {
            // The constructor chain has already set Number and Conn through the checking setter.
            // The access type then picks the flag set through SetDefaultFlags(uint).
            this.Text = etsObjectSet.Name.Value;
            this.FunctionText = etsObjectSet.ObjectFunction;
            // dummy flags....
            this.SetDefaultFlags(etsObjectSet.accessType.Value);
        }
        #endregion

        #region Functions

        /// <summary>
        /// The uint is cast unchecked to int. Values above int.MaxValue become negative and fall
        /// into the default branch, which sets every flag.
        /// </summary>
        public void SetDefaultFlags(uint direction)
        {
            this.SetDefaultFlags((int)direction);
        }

        public uint Number
        {
            get;
            set;
        }

        public List<GroupAddress> Connectors
        { get { return Connectors_; } private set { Connectors_ = value; } }

        /// <summary>
        /// Stores a new list with the same addresses, so later changes to conns do not reach this
        /// object.
        /// </summary>
        public void SetConnectors(List<GroupAddress> conns)
        {
            this.Connectors = new List<GroupAddress>(conns);
        }

        public Conn Conn
        {
            get { return Conn_; }
            set
            {
                if (value == null)
                    throw new System.ArgumentNullException("EtsObj", "Set Conn");
                Conn_ = value;
            }
        }

        /// <summary>
        /// normales convertieren
        /// </summary>
        public static List<GroupAddress> GetEtsGroupAddresses(ConnectorCollection Connectors)
        {
            // Holds one entry per connector, in enumeration order; an empty collection yields an
            // empty list.
            List<GroupAddress> groupAddresses = new List<GroupAddress>();
            foreach (Connector connector in Connectors)
            {
                groupAddresses.Add(connector.GroupAddress);
            }
            return groupAddresses;
        }

        /// <summary>
        /// Used when SetFlags gets no source object; ReadOnInitFlag is left as it was.
        /// </summary>
        void SetDefaultFlags()
        {
            this.CommunicationFlag = true;
            this.ReadFlag = true;
            this.WriteFlag = true;
            this.UpdateFlag = true;
            this.TransmitFlag = true;
        }

        void SetDefaultFlags(int RW)
        {
            // RW 0
            this.CommunicationFlag = true;
            // Example: AT_eRead gives Communication, Read and Transmit without Write or Update,
            // and AT_eWrite gives Communication, Write, Update and Transmit without Read. Any
            // other value, unknown ones included, is treated like AT_eReadWrite and sets all five.
            switch (RW)
            {
                case (int)AccessType.AT_eRead:
                    // R
                    this.ReadFlag = true;
                    this.TransmitFlag = true;
                    this.UpdateFlag = false;
                    this.WriteFlag = false;
                    break;
                case (int)AccessType.AT_eWrite:
                    // W
                    this.ReadFlag = false;
                    this.TransmitFlag = true;
                    this.UpdateFlag = true;
                    this.WriteFlag = true;
                    break;
                default:
                // all
                // 0
                case (int)AccessType.AT_eReadWrite:
                    this.ReadFlag = true;
                    this.WriteFlag = true;
                    this.UpdateFlag = true;
                    this.TransmitFlag = true;
                    break;
            }
        }

        void SetFlags(EtsObj o)
        {
            // Communication is switched on even when the source had it off, and the source's
            // ReadOnInitFlag is not copied.
            this.CommunicationFlag = true;
            if (o == null)
            {
                SetDefaultFlags();
                return;
            }
            this.ReadFlag = o.ReadFlag;
            this.TransmitFlag = o.TransmitFlag;
            this.UpdateFlag = o.UpdateFlag;
            this.WriteFlag = o.WriteFlag;
        }
        #endregion

    }
}
