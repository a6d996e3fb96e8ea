/*
 * Settings read from VEFDSettings.json. The two URL parts form the endpoint, the key and terminal
 * id become request headers, and the POS vendor and serial go into the request body.
 */
namespace ZendaVan.VEFD
{
    public class VEFDConstantData
    {
        public string VEFDBaseURL { get; set; }
        public string VEFDAdditionalURL { get; set; }

        public string email { get; set; }
        public string password { get; set; }

        public string X_Api_Key { get; set; }
        public string Terminal_Id { get; set; }
        public string posSerial_Number { get; set; }
        public string posVendor { get; set; }

        public string Content_Type { get; set; }

        public string Cookie { get; set; }
    }
}
