// Stand-in for Nelibur's JsonServiceClient (Nelibur is not served by NuGet here). Wire shared with stubs/LabService:
// every call is an HTTP POST to <baseUrl>/<get|post|delete>/<request type name> with the request as JSON in the body;
// the answer's body is the response as JSON (empty for delete); anything but 2xx throws with the service's text.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace Nelibur.ServiceModel.Clients
{
    public sealed class JsonServiceClient
    {
        private readonly string baseUrl;

        public JsonServiceClient(string baseUrl)
        {
            this.baseUrl = baseUrl.TrimEnd('/');
        }

        public void Delete(object request)
        {
            Send("delete", request);
        }

        public TResponse Get<TResponse>(object request)
        {
            return JsonConvert.DeserializeObject<TResponse>(Send("get", request));
        }

        public TResponse Post<TResponse>(object request)
        {
            return JsonConvert.DeserializeObject<TResponse>(Send("post", request));
        }

        private string Send(string verb, object request)
        {
            var web = (HttpWebRequest)WebRequest.Create($"{baseUrl}/{verb}/{request.GetType().Name}");
            web.Method = "POST";
            web.ContentType = "application/json; charset=utf-8";
            var body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(request));
            using (var stream = web.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }

            try
            {
                using (var response = web.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    return reader.ReadToEnd();
                }
            }
            catch (WebException exception) when (exception.Response != null)
            {
                using (var reader = new StreamReader(exception.Response.GetResponseStream(), Encoding.UTF8))
                {
                    throw new InvalidOperationException(reader.ReadToEnd(), exception);
                }
            }
        }
    }
}
