using System;
using System.Collections;
using System.Configuration;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Controls;
using System.Xml.Linq;

namespace RalbeFen
{
    /// <summary>
    /// Writes two 20-character lines to the customer pole display of the point-of-sale screens.
    /// The display's serial port is the PoleDisplayPort setting (PoleDisplayBaudRate, 9600 when
    /// unset); without a port nothing is written. Message 1 greets, message 2 shows the line just
    /// added (product, quantity and rate, and its net), any other message the bill's total.
    /// </summary>
    public class PoleDisplayHelper
    {
        const int LineLength = 20;

        public XElement GetPoleDisplayConfigurationData()
        {
            int baudRate;
            if (!int.TryParse(ConfigurationManager.AppSettings["PoleDisplayBaudRate"], out baudRate))
                baudRate = 9600;
            return new XElement("PoleDisplay", new XAttribute("SerialPort", ConfigurationManager.AppSettings["PoleDisplayPort"] ?? string.Empty), new XAttribute("BaudRate", baudRate));
        }

        public string GetSerialPort(XElement poleDisplayXEle)
        {
            return poleDisplayXEle != null && poleDisplayXEle.Attribute("SerialPort") != null ? poleDisplayXEle.Attribute("SerialPort").Value : string.Empty;
        }

        public void PoleDisplay(int xeleNo, XElement poleDisplayXEle, object headerData, object bodyData, object summaryData, IEnumerable bodyDataSource, DataGrid dgBody, string serialPort)
        {
            if (string.IsNullOrEmpty(serialPort))
                return;
            string line1, line2;
            if (xeleNo == 1)
            {
                line1 = "WELCOME";
                line2 = string.Empty;
            }
            else if (xeleNo == 2 && bodyData != null)
            {
                object product = Value(bodyData, "Product");
                line1 = Convert.ToString(Value(product, "Name"));
                line2 = Convert.ToDecimal(Value(bodyData, "Qty")).ToString("0.###") + " x " + Convert.ToDecimal(Value(bodyData, "Rate")).ToString("0.00") + " " + Convert.ToDecimal(Value(bodyData, "Net")).ToString("0.00");
            }
            else
            {
                line1 = "TOTAL";
                line2 = Convert.ToDecimal(Value(summaryData, "BillValue")).ToString("0.00");
            }
            Write(serialPort, poleDisplayXEle, Fit(line1) + Fit(line2));
        }

        static string Fit(string line)
        {
            line = line ?? string.Empty;
            return line.Length > LineLength ? line.Substring(0, LineLength) : line.PadRight(LineLength);
        }

        static object Value(object data, string property)
        {
            PropertyInfo info = data == null ? null : data.GetType().GetProperty(property);
            return info == null ? null : info.GetValue(data, null);
        }

        static void Write(string serialPort, XElement poleDisplayXEle, string text)
        {
            int baudRate = 9600;
            if (poleDisplayXEle != null && poleDisplayXEle.Attribute("BaudRate") != null)
                int.TryParse(poleDisplayXEle.Attribute("BaudRate").Value, out baudRate);
            try
            {
                using (SerialPort port = new SerialPort(serialPort, baudRate))
                {
                    port.WriteTimeout = 2000;
                    port.Open();
                    port.Write("\x0C" + text);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
