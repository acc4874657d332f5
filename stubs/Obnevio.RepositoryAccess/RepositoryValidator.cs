// Stand-in for the repository server client: validates a repository against the repositories
// known on this machine (see RepositoryEnumerator): an unknown server fails name resolution, an
// unknown repository gives error 9018, wrong credentials are denied.
using Obnevio.AuditAnalytics.AuditLogAccess;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.HttpClient;
using System;
using System.ComponentModel;
using System.Linq;

namespace Obnevio.RepositoryAccess
{
    public static class RepositoryValidator
    {
        private const int NameNotResolved = 12007;
        private const int RepositoryNotFound = 9018;

        /// <summary>True when the repository exists and accepts the credentials.</summary>
        public static bool Validate(RepositorySource repository)
        {
            var known = Find(repository);
            if (!string.Equals(known.UserName, repository.UserName, StringComparison.OrdinalIgnoreCase) || known.Password != repository.Password)
            {
                throw new AccessDeniedException($"Access denied for '{repository.UserName}' to repository '{repository.RepositoryName}'.");
            }
            return true;
        }

        public static bool IsExist(RepositorySource repository)
        {
            return Find(repository) != null;
        }

        private static RepositorySource Find(RepositorySource repository)
        {
            var onServer = RepositoryEnumerator.GetRepositories()
                .Where(r => string.Equals(r.ServerName, repository.ServerName, StringComparison.OrdinalIgnoreCase))
                .ToArray();
            if (onServer.Length == 0)
            {
                throw new HttpException($"The server name '{repository.ServerName}' could not be resolved.", new Win32Exception(NameNotResolved));
            }
            return onServer.FirstOrDefault(r => string.Equals(r.RepositoryName, repository.RepositoryName, StringComparison.OrdinalIgnoreCase))
                ?? throw new ObnevioRepositoryException(RepositoryNotFound, $"Repository '{repository.RepositoryName}' was not found on '{repository.ServerName}'.");
        }
    }

    public class ObnevioRepositoryException : Exception
    {
        public ObnevioRepositoryException(int errorCode, string message) : base(message)
        {
            ErrorCode = errorCode;
        }

        public int ErrorCode { get; }
    }

    public class AccessDeniedException : Exception
    {
        public AccessDeniedException(string message) : base(message)
        {
        }
    }

    public class NoConnectionException : Exception
    {
    }
}

namespace Obnevio.HttpClient
{
    public class HttpException : Exception
    {
        public HttpException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
