/*
 * Converts dictionaries, objects and DataTables into Json.NET JObject, JArray or string form and
 * combines them. Most builders serialize a value, often wrapped in an anonymous object that
 * supplies the property name ("root", "EditRec" or "data"), and then parse the text back into a
 * token. The struct holds no state, so its methods can be called in any order on a default
 * instance. The merge methods change the JObject they merge into, and arrays are combined with
 * Union.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZendaVan.BriroRen.Helpers
{
      public struct JSONHelper
      {

      

        /// <summary>
        /// Doubles every single quote in values whose text contains one, so "O'Neil" becomes
        /// "O''Neil". The dictionary is changed in place and the same instance is returned. The
        /// matches are copied with ToList first because assigning to a dictionary while enumerating
        /// it throws. A null value makes ToString throw.
        /// </summary>
        public Dictionary<string, object> GetDictList(Dictionary<string, object> dict)
        {
            var lst = dict.Where(x => x.Value.ToString().Contains("'")).ToList();
            if (lst.Count > 0)
            {
                foreach (var item in lst)
                {
                    dict[item.Key] = item.Value.ToString().Replace("'", "''");
                }
            }
            return dict;
        }



        /// <summary>
        /// JObject.Parse throws when the value does not serialize to a JSON object, for example
        /// when it is a collection.
        /// </summary>
        public JObject GetJObject(object jsonData)
        {
            var jsonResponse = JsonConvert.SerializeObject(jsonData);
            return JObject.Parse(jsonResponse);
        }

        public JArray GetJArray(object[] jsonArray)
        {
            var jsonResponse = JsonConvert.SerializeObject(jsonArray);
            return JArray.Parse(jsonResponse);
        }

        public string PrepareJSONStringByGivenDataTable(DataTable  dt)
        {
            return  JsonConvert.SerializeObject(dt);

        }


        /// <summary>
        /// A DataTable serializes as an array with one object per row, which is why it parses as a
        /// JArray.
        /// </summary>
        public JArray PrepareJArrayByDataTable(DataTable dt)
        {
            var jsonResponse = JsonConvert.SerializeObject(dt, Formatting.Indented);
            return JArray.Parse(jsonResponse);
        }


        public JObject GetMainRootJSON(Dictionary<string, object> maindict)
        {
            var root = new { root = maindict };
            var jsonResponse = JsonConvert.SerializeObject(root);
            return JObject.Parse(jsonResponse);
        }



        public JObject GetEditDataJObect(Dictionary<string, object> maindict)
        {
            var edirec = new { EditRec = maindict };
            string newRecord = JsonConvert.SerializeObject(edirec);
            return JObject.Parse(newRecord);
        }

        public JArray GetEditDataJArray(Dictionary<string, object> maindict)
        {
            var edirec = new { EditRec = maindict };
            string newRecord = JsonConvert.SerializeObject(edirec);
            // Serializing the anonymous wrapper yields an object, so it is parsed as one and
            // returned as the single element of the array.
            return new JArray(JObject.Parse(newRecord));
        }


        /// <summary>
        /// Changes mainRoot in place and returns its text. Under Union, child entries that
        /// deep-equal an existing array item are not added again.
        /// </summary>
        public string MergeWithMainQuery(List<Dictionary<string, object>> childDict, JObject mainRoot)
        {
            var root = new { root = childDict };
            string rootChild = JsonConvert.SerializeObject(root);
            JObject secondContainer = JObject.Parse(rootChild);
            mainRoot.Merge(secondContainer, new JsonMergeSettings
            {
                MergeArrayHandling = MergeArrayHandling.Union
            });
            return mainRoot.ToString();
        }

        public JObject GetJObjectByString(string value)
        {
           return JsonConvert.DeserializeObject<JObject>(value);
        }

        /// <summary>
        /// Each top-level property becomes one entry, and its value stays a JToken rather than a
        /// CLR value. Property names in a JObject are unique, so Add does not collide.
        /// </summary>
        public Dictionary<string, object> SaveESDTransData(string transData)
        {
            var dict = new Dictionary<string, object>();

            var result = GetJObjectByString(transData);

            if (result != null)
            {
                foreach (var item in result.Properties())
                {
                    var itm = (JProperty)item;
                    dict.Add(itm.Name, itm.Value);
                }

            }

            return dict; 
        }

        /// <summary>
        /// Starts from {"data":{}} and merges hjson and then bjson into it, so a scalar in bjson
        /// replaces the same one from hjson.
        /// </summary>
        public object MergeJObjects(object hjson, object bjson)
        {
            var dict = new Dictionary<string, object>();
            var wrapper = new { data = dict };
            var jjson = new JSONHelper().GetJObject(wrapper);
            jjson.Merge(hjson, new JsonMergeSettings
            {
                MergeArrayHandling = MergeArrayHandling.Union
            });

            jjson.Merge(bjson, new JsonMergeSettings
            {
                MergeArrayHandling = MergeArrayHandling.Union
            });

            return jjson;
        }

        public object GetJObjectForESD(object jsonData)
        {
            var jsonResponse = JsonConvert.SerializeObject(jsonData);
            return JObject.Parse(jsonResponse);
        }
    }
}
