// Stand-in for the licence library (License.dll), which no registry serves. It is the licence
// check, so it always refuses: it reports this machine's system code, and it neither makes nor
// reads any licence key or licence value.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;

namespace License
{
    /// <summary>Gives the code that names this machine in a licence request.</summary>
    public class LicenseGenerator
    {
        /// <summary>
        /// A hash of the machine name and the first physical (MAC) address, as 16 upper-case hex
        /// digits; the same on every call on one machine.
        /// </summary>
        public string GetSystemCode()
        {
            string mac = string.Empty;
            try
            {
                mac = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    .Select(n => n.GetPhysicalAddress().ToString())
                    .Where(a => a.Length > 0).OrderBy(a => a).FirstOrDefault() ?? string.Empty;
            }
            catch (NetworkInformationException) { }
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "|" + mac));
                return string.Concat(hash.Take(8).Select(b => b.ToString("X2")));
            }
        }
    }

    /// <summary>
    /// The licence cipher: licence keys and licence values are made and read with it. The
    /// stand-in refuses both.
    /// </summary>
    public class TripleDESCryptorHelper
    {
        public string Encrypt(string toEncrypt, bool useHashing = false)
        {
            throw new UnauthorizedAccessException("Licence refused: the licence library is not available.");
        }

        public string Decrypt(string cipherString, bool useHashing = false)
        {
            throw new UnauthorizedAccessException("Licence refused: the licence library is not available.");
        }
    }
}
