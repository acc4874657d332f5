// Stand-in for the message-queue client (MessageUtil): an in-process model of delivered messages
// that stay pending until they are acknowledged.
using System.Collections.Concurrent;
using System.Threading;

namespace Obnevio.AuditAnalytics.MessageUtil
{
    public sealed class MessageQueueModel
    {
        /// <summary>Delivered messages not yet acknowledged, by delivery tag.</summary>
        public ConcurrentDictionary<ulong, string> Pending { get; } = new ConcurrentDictionary<ulong, string>();
    }

    public sealed class MessageQueueWorker
    {
        private readonly string customerId;
        private readonly CancellationToken token;

        public MessageQueueWorker(string customerId, CancellationToken token)
        {
            this.customerId = customerId;
            this.token = token;
        }

        /// <summary>A successful acknowledgement removes the message; a failed one leaves it pending for redelivery.</summary>
        public static void ManualAck(MessageQueueModel model, string dataSourceId, ulong deliveryTag, bool success)
        {
            if (success)
            {
                model.Pending.TryRemove(deliveryTag, out _);
            }
        }
    }
}
