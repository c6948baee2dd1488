/*
 * Entry point of the ETS device configuration add-in. Most interface members are empty or return
 * null or false. The working path is GetIxmebexUi: it accepts at most one device, opens a Conn on
 * it and builds a UserControlIxbeLia from the devices and that connection.
 */
using System.AddIn;
using System.Windows;
using System.Windows.Controls;
using Knx.Ets.Sdk.AddIns.AddInViews;
using System.Xml;

using System.Collections.Generic;
using IxbeLia.Ets;
using IxbeLia.XmlReader;

using Knx.Ets.Sdk.Project;
using System.Linq;

namespace IxbeLia
{
    /// <summary>
    /// The System.AddIn attribute lets the host discover this class under the given name, version
    /// and publisher.
    /// </summary>
    [AddIn("Device Control Application DRAVEVIO", Version = "1.0.0.0", Publisher = "DRAVEVIO")]
    public class IxbeLiaApp : IDeviceConfigurationAddIn
    {
        #region Constructor
        public IxbeLiaApp()
        {
            
        }
        #endregion

        public static string Id { get { return "M0002-A00B8"; } }


        #region IDeviceConfigurationAddin Members

        public string AppId { get { return Id; } }

        /// <summary>
        /// Last control built by GetIxmebexUi; it is null before the first call and after a call
        /// with no device.
        /// </summary>
        UserControl ui = null;
        #region EtsConnection
        public Conn EtsConnection { get; private set; }
        #endregion
        public IEnumerable<Device> Devices { get; private set; }

        public XmlDocument Configuration { get { return null; } }

        public XmlDocument UserConfiguration { get { return null; } }

        public void Dispose() { }

        public void Ets4SelectionChanged(IEnumerable<Knx.Ets.Sdk.DomObject> selectedObjects) { }

        public FrameworkElement GetAddInUI() { return null; }

        public void Initialize(IInitializationContext initializationContext) { }

        public void ToolbarItemClick(string itemIdentifier) { }

        #region IXMEBEX IDeviceConfigurationAddin Members
        public FrameworkElement GetSidebarControl(IEnumerable<object> selectedObjects) { return null; }

        #region out messages
        public void OnProjectClosing(Knx.Ets.Sdk.Project.Project closingProject, bool changesSinceProjectOpened)
        { }
        public void OnProjectOpened(Knx.Ets.Sdk.Project.Project openedProject)
        { }
        public bool ShowConfigurationDialog(XmlDocument configuration, XmlDocument userConfiguration)
        { return false; }
        #endregion

        #region other methoden
        public FrameworkElement GetSidebarProperties(IEnumerable<object> selectedObjects)
        { return null; }
        public FrameworkElement GetIxmebexUi(IEnumerable<Device> devices)
        {
            if (ui != null)
            {
                Dispose();
            }
            // More than one device returns null and leaves Devices, EtsConnection and ui
            // unchanged.
            if (devices.Count() > 1)
            {
                return null;
            }
            // With no devices, Devices still becomes the empty sequence and null is returned.
            Devices = devices;
            if (devices.Count() == 1)
            {
                List<Device> l = devices.ToList();
                // Each call opens a new Conn, which replaces the previous EtsConnection.
                EtsConnection = new Conn(l[0]);
                {
                    ui = new UserControlIxbeLia(devices, EtsConnection);
                }
            }
            else
                ui = null;

            return ui;
        }
        #endregion
        #endregion
        #endregion
    }
}
