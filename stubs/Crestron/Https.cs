// Stand-in for the Crestron processor's Crestron.SimplSharp.Net.Https: the HTTPS client that MatroxCIP calls,
// handed on to System.Net.Http.HttpClient, one client per HttpsClient. It keeps no cookies of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;

namespace Crestron.SimplSharp.Net.Https
{
    public enum RequestType { Get, Post }

    public class HttpsHeader
    {
        public string Name;
        public string Value;

        public HttpsHeader(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class HttpsHeaders
    {
        public readonly List<HttpsHeader> Headers = new List<HttpsHeader>();

        public void AddHeader(HttpsHeader header)
        {
            Headers.Add(header);
        }

        public void SetHeaderValue(string name, string value)
        {
            Headers.RemoveAll(header => string.Equals(header.Name, name, StringComparison.OrdinalIgnoreCase));
            Headers.Add(new HttpsHeader(name, value));
        }

        public string GetHeaderValue(string name)
        {
            HttpsHeader found = Headers.Find(header => string.Equals(header.Name, name, StringComparison.OrdinalIgnoreCase));
            return found == null ? null : found.Value;
        }
    }

    public class UrlParser
    {
        public string Url;

        public void Parse(string url)
        {
            Url = url;
        }
    }

    public class HttpsClientRequest
    {
        public UrlParser Url = new UrlParser();
        public RequestType RequestType;
        public HttpsHeaders Header = new HttpsHeaders();
        public string ContentString;
    }

    public class HttpsClientResponse
    {
        public int Code;
        public string ContentString;
        public HttpsHeaders Header = new HttpsHeaders();
    }

    public class HttpsClient
    {
        public bool PeerVerification = true;
        public bool HostVerification = true;
        private readonly HttpClient client;

        public HttpsClient()
        {
            HttpClientHandler handler = new HttpClientHandler { UseCookies = false };
            handler.ServerCertificateCustomValidationCallback = (message, certificate, chain, errors) =>
            {
                SslPolicyErrors ignored = (PeerVerification ? SslPolicyErrors.None : SslPolicyErrors.RemoteCertificateChainErrors)
                    | (HostVerification ? SslPolicyErrors.None : SslPolicyErrors.RemoteCertificateNameMismatch);
                return (errors & ~ignored) == SslPolicyErrors.None;
            };
            client = new HttpClient(handler);
        }

        public HttpsClientResponse Dispatch(HttpsClientRequest request)
        {
            HttpRequestMessage message = new HttpRequestMessage(request.RequestType == RequestType.Post ? HttpMethod.Post : HttpMethod.Get, request.Url.Url);
            if (request.ContentString != null)
                message.Content = new StringContent(request.ContentString);
            foreach (HttpsHeader header in request.Header.Headers)
            {
                if (string.Equals(header.Name, "Content-Type", StringComparison.OrdinalIgnoreCase))
                    message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(header.Value);
                else
                    message.Headers.TryAddWithoutValidation(header.Name, header.Value);
            }

            HttpResponseMessage answer = client.Send(message);
            HttpsClientResponse response = new HttpsClientResponse { Code = (int)answer.StatusCode };
            response.ContentString = new StreamReader(answer.Content.ReadAsStream()).ReadToEnd();
            // Only HttpResponseMessage.Headers are copied, so content headers such as Content-Type
            // and Content-Length, which HttpClient keeps on the content, are missing from Header
            // here. On the processor, the response Header holds the headers the server sent.
            foreach (KeyValuePair<string, IEnumerable<string>> header in answer.Headers)
                foreach (string value in header.Value)
                    response.Header.AddHeader(new HttpsHeader(header.Key, value));
            return response;
        }
    }
}
