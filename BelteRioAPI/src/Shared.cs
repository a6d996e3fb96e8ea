using Newtonsoft.Json;
using System;
using System.IO;

namespace BelteRio.API
{
    /// <summary>The API's JSON settings and login files, kept beside the program.</summary>
    public static class Shared
    {
        public static string ConfigFilePath(string fileName)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
        }

        public static T LoadAPIDetails<T>(string fileName) where T : new()
        {
            string path = ConfigFilePath(fileName);
            return File.Exists(path) ? JsonConvert.DeserializeObject<T>(File.ReadAllText(path)) : new T();
        }

        public static void SaveAPILoginDetails(object loginDetails, string fileName)
        {
            File.WriteAllText(ConfigFilePath(fileName), JsonConvert.SerializeObject(loginDetails, Formatting.Indented));
        }
    }
}
