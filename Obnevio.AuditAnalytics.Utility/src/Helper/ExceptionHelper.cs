/*
 * Answers questions about exceptions that may be AggregateExceptions by flattening nested
 * aggregates and testing each inner exception. HasException needs one match, AllException needs
 * every one to match, and IsCancelException recurses through aggregates.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Obnevio.AuditAnalytics.Utility.Helper
{
    public static class ExceptionHelper
    {
        public static bool IsCancelException(this Exception ex)
        {
            if (ex is TaskCanceledException || ex is OperationCanceledException)
            {
                return true;
            }

            if (ex is AggregateException aggregateEx)
            {
                // An aggregate with no inner exceptions counts as cancelled, because All is true
                // over an empty set.
                return aggregateEx.Flatten().InnerExceptions.All(e => e.IsCancelException());
            }

            return false;
        }

        public static bool HasException<ExceptionType>(this AggregateException aggEx) where ExceptionType : Exception
        {
            return HasException<ExceptionType>(aggEx, (_) => true);
        }

        public static bool HasException<ExceptionType>(this AggregateException aggEx, Func<ExceptionType, bool> condition) where ExceptionType : Exception
        {
            // A null aggregate gives false rather than throwing.
            if (aggEx == null)
            {
                return false;
            }

            foreach (Exception innerEx in aggEx.Flatten().InnerExceptions)
            {
                if (innerEx is ExceptionType lfEx && condition.Invoke(lfEx))
                {
                    return true;
                }
            }

            return false;
        }

        public static bool AllException<ExceptionType>(this AggregateException aggEx) where ExceptionType : Exception
        {
            return AllException<ExceptionType>(aggEx, (_) => true);
        }

        public static bool AllException<ExceptionType>(this AggregateException aggEx, Func<ExceptionType, bool> condition) where ExceptionType : Exception
        {
            // A null aggregate gives false, but an empty one passes, since the loop finds nothing
            // to reject.
            if (aggEx == null)
            {
                return false;
            }

            foreach (Exception innerEx in aggEx.Flatten().InnerExceptions)
            {
                // An inner exception fails if it is of another type or if the condition rejects
                // it.
                if (innerEx is not ExceptionType lfEx || !condition.Invoke(lfEx))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
