// stand-in for the Facebook SDK: sends nothing out, keeps each graph request and writes it to the console
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
    public enum HttpMethod { POST }

    public static class FB
    {
        public static List<string> requests = new List<string>();

        public static void API(string query, HttpMethod method, Dictionary<string, string> formData)
        {
            string request = method + " " + query + " " + string.Join("&", formData.Select(field => field.Key + "=" + field.Value));
            requests.Add(request);
            Console.WriteLine("facebook: " + request);
        }
    }
}
