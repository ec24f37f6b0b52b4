// Stand-in for the Procurios JSON decoder (Procurios.Public.JSON), which no package registry
// serves. It hands the parsing on to the framework's JavaScriptSerializer and returns the
// shapes the decoder's callers expect: Hashtable for objects, ArrayList for arrays, and null
// for text that is not JSON.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Procurios.Public
{
    public static class JSON
    {
        public static object JsonDecode(string json)
        {
            try
            {
                return Convert(new JavaScriptSerializer().DeserializeObject(json));
            }
            catch (ArgumentException)
            {
                return null;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        private static object Convert(object value)
        {
            IDictionary<string, object> obj = value as IDictionary<string, object>;
            if (obj != null)
            {
                Hashtable table = new Hashtable();
                foreach (KeyValuePair<string, object> pair in obj) table[pair.Key] = Convert(pair.Value);
                return table;
            }
            object[] array = value as object[];
            if (array != null)
            {
                ArrayList list = new ArrayList();
                foreach (object item in array) list.Add(Convert(item));
                return list;
            }
            return value;
        }
    }
}
