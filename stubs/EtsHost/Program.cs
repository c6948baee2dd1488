// Stand-in for ETS, the KNX engineering program that loads the add-in: it hands the add-in one device,
// shows the add-in's control in a window and, when the window closes, prints what the import set in
// each enabled object slot. WPF runs only on Windows.
using System;
using System.Linq;
using System.Windows;
using IxbeLia;
using Knx.Ets.Sdk.AddIns.AddInViews;
using Knx.Ets.Sdk.MasterData;
using Knx.Ets.Sdk.Project;

namespace EtsHost
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Device device = StandInDevice.Make();
            IDeviceConfigurationAddIn addIn = new IxbeLiaApp();
            var window = new Window { Title = "ETS stand-in", Width = 400, Height = 200 };
            window.Content = addIn.GetIxmebexUi(new[] { device });
            new Application().Run(window);

            for (uint i = 1; i <= StandInDevice.Slots; i++)
            {
                if (Convert.ToUInt32(Value(device, "d_enableObject_" + (i - 1))) == 1)
                {
                    ComObjectInstanceRef obj = device.ComObjectInstanceRefs.First(x => x.Number == i);
                    Console.WriteLine("Object {0}: uuid {1}, name {2}, text {3}, flags C{4} R{5} W{6} T{7} U{8} I{9}, types {10}",
                        i, Value(device, "d_uuid_" + (i - 1)), Value(device, "d_NameSet_" + (i - 1)), obj.Text,
                        obj.CommunicationFlag, obj.ReadFlag, obj.WriteFlag, obj.TransmitFlag, obj.UpdateFlag, obj.ReadOnInitFlag,
                        string.Join(" ", obj.DatapointTypes.Select(x => x is DatapointSubtype
                            ? "DPST " + ((DatapointSubtype)x).Parent.Number + "." + ((DatapointSubtype)x).Number
                            : "DPT " + ((DatapointType)x).Number)));
                }
            }
        }

        static object Value(Device device, string name)
        {
            return device.ParameterInstanceRefs.First(x => x.ParameterRef.Name == name).Value;
        }
    }
}
