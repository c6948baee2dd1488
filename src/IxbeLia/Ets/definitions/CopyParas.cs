/*
 * Reads one object's send and cyclic-send parameter values from a device through a Conn and can
 * write them to any object number. Each field is an EtsPara whose name is only a prefix; the
 * object number completes it when the parameter is looked up. The constructor sets names only and
 * leaves each Value at default(T), so GetFromEts must run before SetInEts writes anything useful.
 */
using IxbeLia.Ets;

namespace IxbeLia.Ets.definitions
{
    public class CopyParas
    {
        /// <summary>
        /// Number given to the last GetFromEts call. SetInEts takes its target as an argument and
        /// leaves this unchanged.
        /// </summary>
        public uint ObjNum { get; private set; }

        public EtsPara<uint> sendCondReduced;
        public EtsPara<uint> sendCond;
        public EtsPara<double> sendingDifference;
        public EtsPara<uint> setEnableCyclic;
        public EtsPara<uint> setEnableCyclicRed;
        public EtsPara<long> intervalCyclicSendDis;
        public EtsPara<long> intervalCyclicSendRedDis;
        public EtsPara<uint> accessType;
        public EtsPara<long> secCyclicSendReduced;
        public EtsPara<long> minCyclicSendReduced;
        public EtsPara<long> secTimeCyclicSendReduced;
        public EtsPara<long> minTimeCyclicSendReduced;
        public EtsPara<long> secCyclicSend;
        public EtsPara<long> minCyclicSend;
        public EtsPara<long> secTimeCyclicSend;
        public EtsPara<long> minTimeCyclicSend;

        /// <summary>
        /// Names end in an underscore because reading appends the zero-based object index. For
        /// example, object 1 reads "objectSetting_sendCond_0".
        /// </summary>
        public CopyParas()
        {
            sendCondReduced = new EtsPara<uint>("objectSetting_sendCondReduced_");
            sendCond = new EtsPara<uint>("objectSetting_sendCond_");
            sendingDifference = new EtsPara<double>("objectSetting_sendingDifference_");
            setEnableCyclic = new EtsPara<uint>("d_setEnableCyclic_");
            intervalCyclicSendDis = new EtsPara<long>("objectSetting_intervalCyclicSendDisable_");
            setEnableCyclicRed = new EtsPara<uint>("d_setEnableCyclicReduced_");
            intervalCyclicSendRedDis = new EtsPara<long>("objectSetting_intervalCyclicSendReducedDisable_");
            accessType = new EtsPara<uint>("objectSetting_accessType_");

            secCyclicSendReduced = new EtsPara<long>("objectSetting_SecCyclicSendReduced_");
            minCyclicSendReduced = new EtsPara<long>("objectSetting_MinCyclicSendReduced_");
            secTimeCyclicSendReduced = new EtsPara<long>("objectSetting_SecTimeCyclicSendReduced_");
            minTimeCyclicSendReduced = new EtsPara<long>("objectSetting_MinTimeCyclicSendReduced_");
            secCyclicSend = new EtsPara<long>("objectSetting_SecCyclicSend_");
            minCyclicSend = new EtsPara<long>("objectSetting_MinCyclicSend_");
            secTimeCyclicSend = new EtsPara<long>("objectSetting_SecTimeCyclicSend_");
            minTimeCyclicSend = new EtsPara<long>("objectSetting_MinTimeCyclicSend_");
        }

        /// <summary>
        /// A parameter the connection cannot find keeps its previous value. A value whose runtime
        /// type differs from its field throws FormatException, and the reads after it are skipped.
        /// </summary>
        public void GetFromEts(Conn EtsConn, uint ObjNum)
        {
            this.ObjNum = ObjNum;
            sendCondReduced.GetParaFromEts(EtsConn, ObjNum);
            sendCond.GetParaFromEts(EtsConn, ObjNum);
            sendingDifference.GetParaFromEts(EtsConn, ObjNum);
            setEnableCyclic.GetParaFromEts(EtsConn, ObjNum);
            intervalCyclicSendDis.GetParaFromEts(EtsConn, ObjNum);
            setEnableCyclicRed.GetParaFromEts(EtsConn, ObjNum);
            intervalCyclicSendRedDis.GetParaFromEts(EtsConn, ObjNum);
            accessType.GetParaFromEts(EtsConn, ObjNum);

            secCyclicSendReduced.GetParaFromEts(EtsConn, ObjNum);
            minCyclicSendReduced.GetParaFromEts(EtsConn, ObjNum);
            secTimeCyclicSendReduced.GetParaFromEts(EtsConn, ObjNum);
            minTimeCyclicSendReduced.GetParaFromEts(EtsConn, ObjNum);
            secCyclicSend.GetParaFromEts(EtsConn, ObjNum);
            minCyclicSend.GetParaFromEts(EtsConn, ObjNum);
            secTimeCyclicSend.GetParaFromEts(EtsConn, ObjNum);
            minTimeCyclicSend.GetParaFromEts(EtsConn, ObjNum);
        }

        /// <summary>
        /// Writes in the same order as GetFromEts reads; accessType is not written here.
        /// </summary>
        public void SetInEts(Conn EtsConn, uint ObjNum)
        {
            sendCondReduced.SetParaInEts(EtsConn, ObjNum);
            sendCond.SetParaInEts(EtsConn, ObjNum);
            sendingDifference.SetParaInEts(EtsConn, ObjNum);
            setEnableCyclic.SetParaInEts(EtsConn, ObjNum);
            intervalCyclicSendDis.SetParaInEts(EtsConn, ObjNum);
            setEnableCyclicRed.SetParaInEts(EtsConn, ObjNum);
            intervalCyclicSendRedDis.SetParaInEts(EtsConn, ObjNum);

            secCyclicSendReduced.SetParaInEts(EtsConn, ObjNum);
            minCyclicSendReduced.SetParaInEts(EtsConn, ObjNum);
            secTimeCyclicSendReduced.SetParaInEts(EtsConn, ObjNum);
            minTimeCyclicSendReduced.SetParaInEts(EtsConn, ObjNum);
            secCyclicSend.SetParaInEts(EtsConn, ObjNum);
            minCyclicSend.SetParaInEts(EtsConn, ObjNum);
            secTimeCyclicSend.SetParaInEts(EtsConn, ObjNum);
            minTimeCyclicSend.SetParaInEts(EtsConn, ObjNum);
        }
    }
}
