/*
 * Reads, generates and attaches a per-request operation id carried in the X-OperationID header.
 * The HttpContext overloads look first in the context's Items under "OperationId", then in the
 * request header, and only then create a new GUID. They store the result so later calls in the
 * same request return the same id. The parameterless overload uses the current context when there
 * is one, and AppendOperationId writes that id onto outgoing requests or responses.
 */
namespace Obnevio.AuditAnalytics.Utility.Helper
{
  using System;
  using System.Collections.Generic;
  using System.Diagnostics.CodeAnalysis;
  using System.Linq;
  using System.Net.Http;
  using System.Web;

  public static class HttpExtensions
  {
    public static string GetOperationId([SuppressMessage("Microsoft.Design", "CA1062:ValidateArgumentsOfPublicMethods", MessageId = "0#", Justification = "Intentionally double check request")] this HttpRequestMessage request)
    {
      if (request?.Headers == null)
      {
        return null;
      }

      // When the header holds several values only the first is used. A missing header gives an
      // empty string, unlike the null returned for a null request or header collection.
      IEnumerable<string> operationIds;
      if (request.Headers.TryGetValues("X-OperationID", out operationIds))
      {
        return operationIds.First();
      }

      return string.Empty;
    }

    public static string GetOperationId(this HttpRequestBase request)
    {
      if (request == null)
      {
        return null;
      }

      return request.Headers?.Get("X-OperationID");
    }

    private static string GetOperationId(this HttpRequest request)
    {
      return request?.Headers?.Get("X-OperationID");
    }

    public static string GetOperationId(this HttpContext context)
    {
      if (context.Items.Contains("OperationId"))
      {
        return context.Items["OperationId"].ToString();
      }

      string operationId = context.Request.GetOperationId();
      if (string.IsNullOrEmpty(operationId))
      {
        // Format "N" gives 32 hex digits with no hyphens.
        operationId = Guid.NewGuid().ToString("N");
      }

      context.Items.Add("OperationId", operationId);
      return operationId;
    }

    public static string GetOperationId(this HttpContextBase context)
    {
      if (context.Items.Contains("OperationId"))
      {
        return context.Items["OperationId"].ToString();
      }

      string operationId = context.Request.GetOperationId();
      if (string.IsNullOrEmpty(operationId))
      {
        operationId = Guid.NewGuid().ToString("N");
      }

      context.Items.Add("OperationId", operationId);
      return operationId;
    }

    public static string GetOperationId()
    {
      if (HttpContext.Current != null)
      {
        return HttpContext.Current.GetOperationId();
      }

      // With no HttpContext a new id is made on each call, so two calls outside a request never
      // return the same id.
      return Guid.NewGuid().ToString("N");
    }

    public static IDictionary<string, object> GetLogAttributes()
    {
      return LogHelper.BuildAttributes("operation_id", GetOperationId());
    }

    public static HttpRequestMessage AppendOperationId(this HttpRequestMessage request, string operationId = null)
    {
      if (string.IsNullOrEmpty(operationId))
      {
        operationId = GetOperationId();
      }

      // Headers.Add appends, so a message that already carries the header ends up with more than
      // one value.
      request.Headers.Add("X-OperationID", operationId);
      return request;
    }

    public static HttpResponseMessage AppendOperationId(this HttpResponseMessage response, string operationId = null)
    {
      if (string.IsNullOrEmpty(operationId))
      {
        operationId = GetOperationId();
      }

      response.Headers.Add("X-OperationID", operationId);
      return response;
    }
  }
}
