using System;
using System.Configuration;
using System.IO;
using System.Security.Cryptography;

namespace BelteRio.API
{
    /// <summary>
    /// The API's cryptography: the sign-in payload is encrypted with the portal's RSA public key
    /// (PKCS#1 v1.5); the session key and the payloads with AES-256 (ECB, PKCS7).
    /// </summary>
    public static class TPCrypto
    {
        /// <summary>Files holding the portal's public keys (RSA key XML); settings EInvPublicKeyFile and EInvSandboxPublicKeyFile (a relative name is beside the program).</summary>
        public static string PublicKeyFile { get; set; } = ConfigurationManager.AppSettings["EInvPublicKeyFile"];
        public static string SandboxPublicKeyFile { get; set; } = ConfigurationManager.AppSettings["EInvSandboxPublicKeyFile"];

        public static byte[] GenAesKey()
        {
            using (Aes aes = Aes.Create())
            {
                aes.KeySize = 256;
                aes.GenerateKey();
                return aes.Key;
            }
        }

        /// <summary>Returns the data encrypted with the portal's public key, as Base64.</summary>
        public static string EncryptUsingPubKey(byte[] data, bool isProduction)
        {
            using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
            {
                rsa.FromXmlString(File.ReadAllText(Shared.ConfigFilePath(isProduction ? PublicKeyFile : SandboxPublicKeyFile)));
                return Convert.ToBase64String(rsa.Encrypt(data, false));
            }
        }

        /// <summary>Encrypts the data with the Base64 key; returns Base64.</summary>
        public static string AesEncrypt(byte[] data, string keyBase64)
        {
            using (ICryptoTransform t = CreateAes(keyBase64).CreateEncryptor())
            {
                return Convert.ToBase64String(t.TransformFinalBlock(data, 0, data.Length));
            }
        }

        /// <summary>Decrypts Base64 cipher text with the Base64 key; returns the plain bytes as Base64.</summary>
        public static string AesDecryptBase64(string cipherBase64, string keyBase64)
        {
            byte[] cipher = Convert.FromBase64String(cipherBase64);
            using (ICryptoTransform t = CreateAes(keyBase64).CreateDecryptor())
            {
                return Convert.ToBase64String(t.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes CreateAes(string keyBase64)
        {
            Aes aes = Aes.Create();
            aes.Key = Convert.FromBase64String(keyBase64);
            aes.Mode = CipherMode.ECB;
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }
    }
}
