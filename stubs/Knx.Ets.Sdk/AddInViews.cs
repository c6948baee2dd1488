// Stand-in for the ETS SDK: the add-in views that ETS calls.
using System.Collections.Generic;
using System.Windows;
using Knx.Ets.Sdk.Project;

namespace Knx.Ets.Sdk.AddIns.AddInViews
{
    public interface IDeviceConfigurationAddIn
    {
        FrameworkElement GetIxmebexUi(IEnumerable<Device> devices);
    }

    public interface IInitializationContext
    {
    }
}
