using System;
using System.Configuration;
using System.IO.Ports;

namespace ZensaTro.Transactions
{
    /// <summary>
    /// Reads one reading from the weighing machine on a serial port when it is created: qtyStr
    /// holds the line the machine sends, and portdata how many characters of its prefix and suffix
    /// to strip. The port comes from the WeightMachinePort, WeightMachineBaudRate,
    /// WeightMachinePrefixRemoveLength and WeightMachineSuffixRemoveLength settings; without a port,
    /// or when the machine does not answer, the reading is empty.
    /// </summary>
    public class SerialPortWeightMachineHelper
    {
        public PortData portdata;
        public string qtyStr = string.Empty;

        public SerialPortWeightMachineHelper()
        {
            portdata = new PortData();
            if (string.IsNullOrEmpty(portdata.PortName))
                return;
            try
            {
                using (SerialPort port = new SerialPort(portdata.PortName, portdata.BaudRate))
                {
                    port.ReadTimeout = 2000;
                    port.Open();
                    qtyStr = port.ReadLine().Trim();
                }
            }
            catch (Exception)
            {
                qtyStr = string.Empty;
            }
        }

        public class PortData
        {
            public string PortName = ConfigurationManager.AppSettings["WeightMachinePort"];
            public int BaudRate = Setting("WeightMachineBaudRate", 9600);
            public int PrefixRemoveLength = Setting("WeightMachinePrefixRemoveLength", 0);
            public int SuffixRemoveLength = Setting("WeightMachineSuffixRemoveLength", 0);

            static int Setting(string key, int defaultValue)
            {
                int value;
                return int.TryParse(ConfigurationManager.AppSettings[key], out value) ? value : defaultValue;
            }
        }
    }
}
