/*
 * Shows a progress window whose bar and optional count label are updated through the dispatcher at
 * background priority. A caller first runs one of the Process overloads, which lays out the window
 * and creates the update delegates, then Show, then repeated SetProgress calls.
 * CWinProgressBarData adds a counter and a maximum and turns counts into percentages. Updates are
 * thinned to even whole percentages that differ from the last one shown. The window refuses to
 * close unless Close(true) is used.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace IxbeLia.Tools
{
    /// <summary>
    /// Interaction logic for WindowProgressBar.xaml
    /// </summary>
    public partial class WindowProgressbar : Window
    {
        bool closeWindow;
        bool withText;
        private delegate void UpdateProgressBarDelegate(System.Windows.DependencyProperty dp, Object value);
        private delegate void UpdateLabelTextDelegate(System.Windows.DependencyProperty dp, Object value);
        private UpdateProgressBarDelegate updatePbDelegate;
        private UpdateLabelTextDelegate updateLbVal;
        /// <summary>
        /// This field is static, so progress windows open at the same time throttle against each
        /// other's last value. Each constructor resets it to 0.
        /// </summary>
        private static int lastVal = 0;

        public WindowProgressbar()
        {
            InitializeComponent();
            lastVal = 0;
            closeWindow = false;
            withText = false;
        }

        /// <summary>
        /// Hides Window.Show, so it only runs when called through this type. It forces the bar to
        /// 0, so a reused window starts empty.
        /// </summary>
        public new void Show()
        {
            base.Show();
            if (withText)
                SetProgress(0, 0, true);
            else
                SetProgress(0, true);
        }

        
        public void Process(string sValDescription, string sTo, int iMax, string sMaxDescription)
        {
            this.Height = 130;
            this.lbValDescription.Content = sValDescription;
            this.lbTo.Content = sTo;
            this.lbMax.Content = iMax.ToString();
            this.lbMaxDescription.Content = sMaxDescription;
            withText = true;
            process();
        }

        /// <summary>
        /// Builds the layout without description labels: a lower window, with the grid's first row
        /// removed.
        /// </summary>
        public void Process()
        {
            this.Height = 110;
            this.gridDescription.RowDefinitions.RemoveAt(0);
            process();
        }

        void process()
        {
            this.ProgressBar1.Minimum = 0;
            this.ProgressBar1.Maximum = 100;
            this.ProgressBar1.Value = 0;
            double val = 0;

            // The delegates must exist before any SetProgress call, so Process has to run before
            // Show.
            updatePbDelegate = new UpdateProgressBarDelegate(this.ProgressBar1.SetValue);
            updateLbVal = new UpdateLabelTextDelegate(this.lbVal.SetValue);
            if (withText)
                SetProgress(val, 0, false);
            else
                SetProgress(val, false);
        }

        public void SetProgress(double valuePercent, int ValAbs, bool ForceRefresh = false)
        {
            String sVal = ValAbs.ToString();
            int iValper = (Int32)valuePercent;
            // Example: with lastVal 40, a value of 41.7 truncates to 41 and is skipped as odd. A
            // value of 42.3 gives 42, which updates the bar with 42.3 and the label with ValAbs.
            // ForceRefresh bypasses the check.
            if (((iValper != lastVal) && ((iValper % 2) == 0)) || (ForceRefresh == true))
            {
                this.Dispatcher.Invoke(updatePbDelegate,
                                    System.Windows.Threading.DispatcherPriority.Background,
                                    new object[] { ProgressBar.ValueProperty, valuePercent });
                this.Dispatcher.Invoke(updateLbVal,
                                   System.Windows.Threading.DispatcherPriority.Background,
                                   new object[] { ContentProperty, sVal });

                lastVal = iValper;
            }
        }

        public void SetProgress(double value, bool ForceRefresh = false)
        {
            Int32 ival = (Int32)value;
            if (((ival != lastVal) && ((ival % 2) == 0)) || (ForceRefresh == true))
            {
                this.Dispatcher.Invoke(updatePbDelegate,
                                       System.Windows.Threading.DispatcherPriority.Background,
                                       new object[] { ProgressBar.ValueProperty, value });
                lastVal = ival;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing is cancelled while closeWindow is false, whoever starts it.
            e.Cancel = !closeWindow;
        }

        /// <summary>
        /// Close(false) leaves the window open, since Window_Closing cancels it.
        /// </summary>
        public void Close(bool CloseWindow)
        {
            closeWindow = CloseWindow;
            base.Close();
        }
    }

    public class CWinProgressBarData : WindowProgressbar
    {
        public double max;
        public int actualcount;

        /// <summary>
        /// Adds cnt, clamps the count to max and passes on the percentage; for example, max 250 and
        /// actualcount 125 give 50.0. Because SetProgress thins updates, small steps only reach the
        /// screen every second whole percent unless forceRefresh is set.
        /// </summary>
        public void IncreaseProgress(int cnt = 1, bool forceRefresh = false)
        {
            actualcount += cnt;
            if (actualcount > max)
                actualcount = Convert.ToInt32(max);

            SetProgress(actualcount / max * 100, actualcount, forceRefresh);
        }
        public void IncreaseProgressRefresh()
        {
            IncreaseProgress(1, true);
        }
        /// <summary>
        /// Show runs before max is set and does its own forced zero update. Then the start value is
        /// drawn with a forced refresh.
        /// </summary>
        public void Show(double setMax, int startValue = 0)
        {
            this.Show();
            this.max = setMax;
            this.actualcount = startValue;
            this.IncreaseProgress(0, true);

        }
    }

    class Script
    {
        /// <summary>
        /// Template filled by String.Format: {0} is the channel, {1} the type, {2} the identifier,
        /// {3} the name and {4} the function. The other elements are fixed.
        /// </summary>
        public static string pattern = @"
	<CommunicationObject>
		<ChannelNumber>{0}</ChannelNumber>
		<DataPointType>
          <Type>{1}</Type>
          <SubType>1</SubType>
        </DataPointType>
		<Direction>Read</Direction>
		<Identifier>{2}</Identifier>
		<Name>{3}</Name>
		<ObjectFunction>{4}</ObjectFunction>
	</CommunicationObject>
";
        public static void Main()
        {
            // Writes 1000 filled copies to test1k.txt in the working directory. The type cycles
            // from 1 to 9 through i%9+1, and identifiers run from 1000 to 1999.
            var sw = new System.IO.StreamWriter("test1k.txt");
            for(var i=0; i<1000; i++)
            {
                sw.WriteLine(String.Format(pattern, i, (i%9)+1, 1000+i, "autogen channel "+i, "autogen func "+i));
            }
            sw.Flush();
        }
    }
}
