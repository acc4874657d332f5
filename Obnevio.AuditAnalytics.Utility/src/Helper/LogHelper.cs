namespace Obnevio.AuditAnalytics.Utility.Helper
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  using Obnevio.AuditAnalytics.I18n.Properties;

  using NLog;
  using NLog.Common;

  /// <summary>
  /// Helps with logging for Audit Analytics
  /// </summary>
  public static class LogHelper
  {
    /// <summary>
    /// This implements LogImpl for AuditResource, which will redirect logging message to all the Targets (e.g ETWTarget, AuditLogQueueTarget) that've been initialize in Logger
    /// </summary>
    public sealed class LogImpl
    {
      /// <summary>
      /// The logger is created on first use, not when the type is loaded.
      /// </summary>
      private static readonly Lazy<ILogger> lazyLogger = new Lazy<ILogger>(LogManager.GetCurrentClassLogger);

      private LogImpl()
      {
      }

      public static LogHelper.LogImpl Default { get; } = new LogImpl();

      private static ILogger Logger
      {
        get
        {
          return lazyLogger.Value;
        }
      }

      /// <summary>
      /// Critical maps to Fatal. Any level outside the five listed throws, and Log catches that
      /// failure.
      /// </summary>
      private static LogLevel ConvertLogLevel(AuditResource.AuditLoggingLevel level)
      {
        switch (level)
        {
          case AuditResource.AuditLoggingLevel.Critical:
            return LogLevel.Fatal;
          case AuditResource.AuditLoggingLevel.Error:
            return LogLevel.Error;
          case AuditResource.AuditLoggingLevel.Warning:
            return LogLevel.Warn;
          case AuditResource.AuditLoggingLevel.Info:
            return LogLevel.Info;
          case AuditResource.AuditLoggingLevel.Debug:
            return LogLevel.Debug;
          default:
            throw new ArgumentException(level.ToString(), "level");
        }
      }

      public void Log(AuditResource resource)
      {
        try
        {
          resource.FinalizeAttributes();
          // Braces are doubled so NLog does not read text in the message as format placeholders.
          LogEventInfo logEvent = new LogEventInfo
          {
            Parameters = new object[] { resource },
            Message = resource.ToString().Replace("{", "{{").Replace("}", "}}"),
            Level = ConvertLogLevel(resource.LoggingLevel),
            Properties = { ["eventId"] = resource.EventID, ["eventName"] = resource.EventName, ["component"] = resource.Component },
          };
          // Attributes are copied after the fixed properties, so a key such as eventId in the
          // attributes overwrites the fixed value.
          if (resource.Attributes != null)
          {
            foreach (var pair in resource.Attributes)
            {
              logEvent.Properties[pair.Key] = pair.Value;
            }
          }

          Logger.Log(logEvent);
        }
        catch (Exception e)
        {
          // LogHelper should never ever throw no matter what
          try
          {
            // If writing to ETW succeeds, the return skips the local fallback below.
            AuditResourceHelper.CreateReportResourceFromException(ResourceWrapper.ErrorGeneralException, e, true).WriteToEtw();
            return;
          }
          catch { }

          try
          {
            // log locally in case we fail to send to ETW
            InternalLogger.Fatal(e.Message);
            Console.WriteLine(e.ToString());
          }
          catch { }
        }
      }
    }

    /// <summary>
    /// Logs the <paramref name="message"/> with <paramref name="parameters"/>.
    /// </summary>
    /// <param name="message">The message to be logged</param>
    /// <param name="parameters">The parameters to be replaced in the message</param>
    /// <returns>The AuditResource object that has been logged</returns>
    /// <example>AuditResourceCategory.Log(resource, "value1");</example>
    public static AuditResource Log(this AuditResource message, params string[] parameters)
    {
      return message.Log(null, parameters);
    }

    /// <summary>
    /// Logs the <paramref name="message"/> with <paramref name="parameters"/> and <paramref name="attributes"/>.
    /// </summary>
    /// <param name="message">The message to be logged</param>
    /// <param name="attributes">The attributes for the argument</param>
    /// <param name="parameters">The parameters to be replaced in the message</param>
    /// <returns>The AuditResource object that has been logged</returns>
    /// <example>AuditResourceCategory.Log(resource, "value1");</example>
    public static AuditResource Log(this AuditResource message, IDictionary<string, object> attributes, params string[] parameters)
    {
      try
      {
        // Parameters and attributes are set only on a resource that has not been filled in yet. A
        // resource that already has parameters only merges in the new attributes, and the
        // parameters passed in are ignored.
        if (message.Parameters == null)
        {
          if (parameters != null)
          {
            try
            {
              message = message.SetParameters(parameters);
            }
            catch (MessageIncorrectNumberOfParametersException ex)
            {
              SafeLog(ex);
              // When the parameter count is wrong, the failure is logged and the adjusted
              // parameters from CorrectParameters are used, so logging still goes ahead.
              message = message.SetParameters(message.CorrectParameters(parameters));
            }
          }

          message.SetAttributes(attributes);
        }
        else
        {
          message.AddAttributes(attributes, true);
        }

        LogImpl.Default.Log(message);
      }
      catch (Exception ex)
      {
        SafeLog(ex);
      }

      return message;
    }

    /// <summary>
    /// Log the AuditResource for the exception with GeneralException
    /// </summary>
    /// <param name="exception">The exception to be logged</param>
    /// <param name="attributes">The attributes for the argument</param>
    /// <returns>The exception object</returns>
    /// <remarks>Should only use in catch clause</remarks>
    public static Exception LogWhenThrow(this Exception exception, IDictionary<string, object> attributes = null)
    {
      try
      {
        // Exceptions that ShouldReportException rejects are not logged. The exception is always
        // returned so it can be used in a throw statement.
        var errorMessage = AuditResourceHelper.CreateReportResourceFromException(ResourceWrapper.ErrorGeneralException, exception, false);

        if (errorMessage.ShouldReportException())
        {
          errorMessage.Log(attributes);
        }

        return exception;
      }
      catch (Exception ex)
      {
        SafeLog(ex);
      }

      return exception;
    }

    public static void DebugLevelLog(this Exception exception, IDictionary<string, object> attributes = null)
    {
      try
      {
        var errorMessage = AuditResourceHelper.CreateReportResourceFromException(ResourceWrapper.DebugGeneralException, exception, false);

        if (errorMessage.ShouldReportException())
        {
          errorMessage.Log(attributes);
        }
      }
      catch (Exception ex)
      {
        SafeLog(ex);
      }
    }

    /// <summary>
    /// Flatten expands nested aggregates, so each innermost exception is logged on its own.
    /// </summary>
    public static void DebugLevelLog(this AggregateException aggregateException, IDictionary<string, object> attributes = null)
    {
      if (aggregateException == null)
      {
        return;
      }

      foreach (var ex in aggregateException.Flatten().InnerExceptions)
      {
        DebugLevelLog(ex, attributes);
      }
    }

    public static void WarnLevelLog(this Exception exception, IDictionary<string, object> attributes = null)
    {
      try
      {
        var errorMessage = AuditResourceHelper.CreateReportResourceFromException(ResourceWrapper.WarnGeneralException, exception, false);

        if (errorMessage.ShouldReportException())
        {
          errorMessage.Log(attributes);
        }
      }
      catch (Exception ex)
      {
        SafeLog(ex);
      }
    }

    public static void WarnLevelLog(this AggregateException aggregateException, IDictionary<string, object> attributes = null)
    {
      if (aggregateException == null)
      {
        return;
      }

      foreach (var ex in aggregateException.Flatten().InnerExceptions)
      {
        WarnLevelLog(ex, attributes);
      }
    }

    public static void Log(this Exception exception, IDictionary<string, object> attributes = null)
    {
      try
      {
        // The third argument is true here, the same flag LogImpl passes as isErrorOrAbove.
        var errorMessage = AuditResourceHelper.CreateReportResourceFromException(ResourceWrapper.ErrorGeneralException, exception, true);

        if (errorMessage.ShouldReportException())
        {
          errorMessage.Log(attributes);
        }
      }
      catch (Exception ex)
      {
        SafeLog(ex);
      }
    }

    public static void Log(this AggregateException aggregateException, IDictionary<string, object> attributes = null)
    {
      if (aggregateException == null)
      {
        return;
      }

      foreach (var ex in aggregateException.Flatten().InnerExceptions)
      {
        Log(ex, attributes);
      }
    }

    /// <remarks> This method is used to log exception when our log processes fails, and we should not throw exception here.</remarks>
    internal static void SafeLog(Exception exception)
    {
      try
      {
        var errorMessage = AuditResourceHelper.CreateReportResourceFromException(ResourceWrapper.ErrorGeneralException, exception, true);

        if (errorMessage.ShouldReportException())
        {
          errorMessage.Log();
        }
      }
      catch (Exception e)
      {
        InternalLogger.Error(e, "Failed to log");
      }
    }

    /// <summary>
    /// Get a general message based on the given logging level
    /// </summary>
    /// <param name="loggingLevel">The logging level of the message</param>
    /// <returns>A general message</returns>
    /// <exception cref="System.ArgumentException">Thrown if invalid logging level was provided</exception>
    public static AuditResource GetGeneralMessage(AuditResource.AuditLoggingLevel loggingLevel)
    {
      switch (loggingLevel)
      {
        case AuditResource.AuditLoggingLevel.Error:
          return ResourceWrapper.ErrorGeneralMessage;
        case AuditResource.AuditLoggingLevel.Warning:
          return ResourceWrapper.WarnGeneralMessage;
        case AuditResource.AuditLoggingLevel.Info:
          return ResourceWrapper.InfoGeneralMessage;
        case AuditResource.AuditLoggingLevel.Debug:
          return ResourceWrapper.DebugGeneralMessage;
        case AuditResource.AuditLoggingLevel.Critical:
          return ResourceWrapper.CriticalGeneralMessage;
        default:
          throw new ArgumentException(loggingLevel.ToString(), "loggingLevel");
      }
    }

    /// <summary>
    /// Trace has no separate message and shares the Debug one. LogLevel.Off and any other level
    /// throw.
    /// </summary>
    public static AuditResource GetGeneralMessage(LogLevel loggingLevel)
    {
      if (loggingLevel == LogLevel.Error)
      {
        return ResourceWrapper.ErrorGeneralMessage;
      }
      else if (loggingLevel == LogLevel.Warn)
      {
        return ResourceWrapper.WarnGeneralMessage;
      }
      else if (loggingLevel == LogLevel.Info)
      {
        return ResourceWrapper.InfoGeneralMessage;
      }
      else if (loggingLevel == LogLevel.Debug || loggingLevel == LogLevel.Trace)
      {
        return ResourceWrapper.DebugGeneralMessage;
      }
      else if (loggingLevel == LogLevel.Fatal)
      {
        return ResourceWrapper.CriticalGeneralMessage;
      }
      else
      {
        throw new ArgumentException(loggingLevel.ToString(), "loggingLevel");
      }
    }

    public static IDictionary<string, object> BuildAttributes(string key, object value)
    {
      Dictionary<string, object> result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
      if (!string.IsNullOrEmpty(key) && value != null)
      {
        // Append creates no new dictionary here because result is never null.
        result.Append(key, value);
      }

      return result;
    }

    public static IDictionary<string, object> ForDataSource(string customerId, string dataSource)
    {
      Dictionary<string, object> result = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
      if (!string.IsNullOrEmpty(customerId))
      {
        result.Append("customer_id", customerId);
      }

      if (!string.IsNullOrEmpty(dataSource))
      {
        result.Append("data_source", dataSource);
      }

      return result;
    }

    public static void Flush()
    {
      // timeout to avoid infinite waiting during logging processes
      LogManager.Flush(100);
    }
  }
}
