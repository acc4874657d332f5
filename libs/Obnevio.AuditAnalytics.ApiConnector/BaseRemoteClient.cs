using Obnevio.AuditAnalytics.Utility;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Net.Http;
using System.ServiceModel;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.ApiConnector
{
    /// <summary>
    /// Base of the REST clients: requests go through the client from BuildClient, JSON is written
    /// and read with GetSerializer, and a failed response throws.
    /// </summary>
    public abstract class BaseRemoteClient
    {
        protected Func<HttpClient> BuildClient { get; set; }

        protected virtual JsonSerializer GetSerializer()
        {
            return JsonSerializer.CreateDefault();
        }

        /// <summary>
        /// The path is relative to the client's BaseAddress.
        /// </summary>
        protected HttpRequestMessage BuildRequest(HttpMethod method, string path, HttpContent content = null)
        {
            return new HttpRequestMessage(method, new Uri(path, UriKind.Relative)) { Content = content };
        }

        protected HttpContent CreateHttpContent(object value)
        {
            using var writer = new StringWriter();
            GetSerializer().Serialize(writer, value);
            return new StringContent(writer.ToString(), Encoding.UTF8, "application/json");
        }

        protected async Task GetResult(HttpRequestMessage request, string operation, CancellationToken cancellationToken)
        {
            await GetStringResult(request, operation, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// An empty body (a null result is sent as 204 No Content) gives the fallback.
        /// </summary>
        protected async Task<T> GetResult<T>(HttpRequestMessage request, string operation, CancellationToken cancellationToken, T fallback)
        {
            var body = await GetStringResult(request, operation, cancellationToken).ConfigureAwait(false);
            if (string.IsNullOrWhiteSpace(body))
            {
                return fallback;
            }

            using var reader = new JsonTextReader(new StringReader(body));
            return GetSerializer().Deserialize<T>(reader);
        }

        /// <summary>
        /// A failed response whose body is an AuditResource throws it as FaultException, as the
        /// service raised it; any other failure throws HttpRequestException.
        /// </summary>
        protected async Task<string> GetStringResult(HttpRequestMessage request, string operation, CancellationToken cancellationToken)
        {
            using var response = await BuildClient().SendAsync(request, cancellationToken).ConfigureAwait(false);
            var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (response.IsSuccessStatusCode)
            {
                return body;
            }

            AuditResource resource = null;
            try
            {
                resource = JsonConvert.DeserializeObject<AuditResource>(body);
            }
            catch (JsonException)
            {
            }

            if (resource?.EventName != null)
            {
                throw new FaultException<AuditResource>(resource, resource.FullMessage);
            }

            throw new HttpRequestException($"{operation} failed: {(int)response.StatusCode} {response.ReasonPhrase} {body}");
        }
    }
}
