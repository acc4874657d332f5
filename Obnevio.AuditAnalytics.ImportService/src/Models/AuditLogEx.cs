/*
 * Checks whether an audit event falls inside the id and time bounds of an audit log file, and
 * splits a JSON message into separate top-level objects, each written back out as its own JSON
 * text. ParseAuditEvents reads tokens one by one and copies them to a JSON writer over a shared
 * StringBuilder. Each time the nesting depth returns to zero, the buffered text becomes one event,
 * together with the id and timestamp read under the configured key names, and the writer is
 * rebuilt for the next object. Top-level array brackets are not copied, so a single object and an
 * array of objects both yield events.
 */
using Obnevio.AuditAnalytics.AuditLogConverter.Models;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Obnevio.AuditAnalytics.AuditLogAccess;

namespace Obnevio.AuditAnalytics.ImportService.Models;

internal static class AuditLogEx
{
    /// <summary>
    /// The lower bounds always apply: the id must not be below FirstEventId and the time must not
    /// be before StartTimestampUtc. A LastEventId of zero or less turns off both upper checks.
    /// Otherwise the id must not exceed LastEventId, and the time must be under one second past
    /// EndTimestampUtc. For example, 0.9 s past the end passes, and exactly 1.0 s past fails.
    /// </summary>
    internal static bool IsEventValid(this AuditLogFile auditLogFile, AuditEvent auditEvent)
    {
        return auditLogFile.FirstEventId <= auditEvent.EventId
            && auditLogFile.StartTimestampUtc <= auditEvent.EventTime
            && (auditLogFile.LastEventId <= 0 || auditLogFile.LastEventId >= auditEvent.EventId)
            && (auditLogFile.LastEventId <= 0 || auditEvent.EventTime.Subtract(auditLogFile.EndTimestampUtc).TotalSeconds < 1);
    }
}

internal sealed class BaseAuditEventInQueue
{
    public long EventId { get; }
    public DateTime EventTime { get; }
    public string Content { get; }

    public BaseAuditEventInQueue(long eventId, DateTime eventTime, string content)
    {
        EventId = eventId;
        EventTime = eventTime;
        Content = content;
    }

    internal static BaseAuditEventInQueue[] ParseAuditEvents(string message, SchemaKeyNames keyNames)
    {
        List<BaseAuditEventInQueue> auditEvents = new();
        StringBuilder currentText = new();
        StringWriter writer = new(currentText);
        Newtonsoft.Json.JsonTextWriter jsonWriter = new(writer);
        try
        {
            using Newtonsoft.Json.JsonTextReader reader = new(new StringReader(message));
            // These values carry over from one top-level object to the next without being reset.
            // An object that lacks the id or timestamp key therefore reports the previous object's
            // value, or the initial 0 / MinValue for the first object.
            int objectLevel = 0;
            // Holds the most recent property name at any depth, so a nested property whose name
            // matches a key name also sets the id or time.
            string currentProperty = null;
            long eventId = 0;
            DateTime eventTime = DateTime.MinValue;
            while (reader.Read())
            {
                string formated = null;
                switch (reader.TokenType)
                {
                    case Newtonsoft.Json.JsonToken.PropertyName:
                        currentProperty = reader.Value.ToString();
                        jsonWriter.WritePropertyName(currentProperty);
                        break;
                    case Newtonsoft.Json.JsonToken.StartObject:
                        jsonWriter.WriteStartObject();
                        objectLevel++;
                        break;
                    case Newtonsoft.Json.JsonToken.EndObject:
                        jsonWriter.WriteEndObject();
                        objectLevel--;
                        // Depth zero means a top-level object just closed. Its text is captured
                        // and the buffer cleared, and a new writer pair is built on the same
                        // buffer so the next object starts from fresh writer state.
                        if (objectLevel == 0)
                        {
                            auditEvents.Add(new BaseAuditEventInQueue(eventId, eventTime, currentText.ToString()));
                            currentText.Clear();
                            FrameworkHelper.SafeDispose(jsonWriter);
                            writer.Dispose();
                            writer = new StringWriter(currentText);
                            jsonWriter = new Newtonsoft.Json.JsonTextWriter(writer);
                        }
                        break;
                    case Newtonsoft.Json.JsonToken.String:
                        jsonWriter.WriteValue(reader.Value);
                        break;
                    case Newtonsoft.Json.JsonToken.Date:
                        // Date tokens are rewritten as text with millisecond precision and a
                        // literal Z, with no time-zone conversion. Only the timestamp key keeps
                        // the raw DateTime as the event time.
                        formated = ((DateTime)reader.Value).ToString("yyyy-MM-dd\\THH:mm:ss.fff\\Z", CultureInfo.InvariantCulture);
                        if (currentProperty == keyNames.Timestamp)
                        {
                            eventTime = (DateTime)reader.Value;
                        }
                        jsonWriter.WriteValue(formated);
                        break;
                    case Newtonsoft.Json.JsonToken.Boolean:
                        jsonWriter.WriteValue((bool)reader.Value);
                        break;
                    case Newtonsoft.Json.JsonToken.Integer:
                        // The value goes through its string form into a long. An integer outside
                        // the long range throws OverflowException, which the JsonReaderException
                        // handler below does not catch.
                        long val = long.Parse(reader.Value.ToString());
                        jsonWriter.WriteValue(val);
                        if (currentProperty == keyNames.Id)
                        {
                            eventId = val;
                        }
                        break;
                    case Newtonsoft.Json.JsonToken.Float:
                        jsonWriter.WriteValue(reader.Value);
                        break;
                    case Newtonsoft.Json.JsonToken.Null:
                        jsonWriter.WriteNull();
                        break;
                    case Newtonsoft.Json.JsonToken.StartArray:
                        // Arrays at depth zero are the container of the events, so their brackets
                        // are skipped. Arrays inside an event are copied unchanged.
                        if (objectLevel != 0)
                            jsonWriter.WriteStartArray();
                        break;
                    case Newtonsoft.Json.JsonToken.EndArray:
                        if (objectLevel != 0)
                            jsonWriter.WriteEndArray();
                        break;
                }
            }
        }
        catch (Newtonsoft.Json.JsonReaderException ex)
        {
            // After a reader error, the events completed before the bad token are still returned,
            // and the partly written object is dropped.
            LogHelper.Log(ex);
        }
        finally
        {
            // Disposes whichever writer pair is current at that point, because the loop replaces
            // them after every completed object.
            FrameworkHelper.SafeDispose(jsonWriter);
            FrameworkHelper.SafeDispose(writer);
        }

        return auditEvents.ToArray();
    }

}
