using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.Utility.Helper;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Obnevio.AuditAnalytics.Utility;

/// <summary>
/// Holds configurations keyed by config path; lookups start at the exact path and fall back through
/// parent paths.
/// </summary>
public class ConfigurationManager : IDisposable
{
    public static ConfigurationManager Default => defaultLazy.Value;
    private IDictionary<string, IConfiguration> Configurations = new Dictionary<string, IConfiguration>();

    // locker will be set to null after the configuration disposed. Please Lock the locker firstly.
    private ReaderWriterLockSlim locker = new ReaderWriterLockSlim();

    private ConfigurationManager() { }

    public static ConfigurationManager CreateInstanceForTest()
    {
        return new ConfigurationManager();
    }

    /// <summary>
    /// Load config into manager.
    /// </summary>
    /// <param name="configFullPath">Configuration path. The config is full matched first. Then it will go up the parent to withdraw the config</param>
    /// <param name="filePath">The configuration file. </param>
    public void Load(string configFullPath, string filePath)
    {
        Load(configFullPath, filePath, false);
    }

    /// <summary>
    /// Load config into manager.
    /// </summary>
    /// <param name="configFullPath">Configuration path. The config is full matched first. Then it will go up the parent to withdraw the config</param>
    /// <param name="filePath">The configuration file. </param>
    /// <param name="readOnly">True if no set will be permit in the configuration object.</param>
    public void Load(string configFullPath, string filePath, bool readOnly)
    {
        configFullPath ??= string.Empty;
        // ':' separates path from namespace in a config key, so a path may not contain it.
        if (!IsPathValid(configFullPath))
        {
            throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationInvalidConfigurationPath, configFullPath);
        }
        if (string.IsNullOrEmpty(filePath))
        {
            throw AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationFilePathCannotBeEmpty);
        }
        var actualFilePath =  Path.GetFullPath(filePath);
        // Lock other operation.
        using (var forReadLock = locker.EnterWriteLockHolder())
        {
            // Re-loading the same file at the same path with the same ReadOnly flag is a no-op; a
            // different file or flag for an existing path throws.
            if (Configurations.TryGetValue(configFullPath, out var existingConfiguration))
            {
                // Release the lock before checking the existing configuration.
                forReadLock.Dispose();
                if (string.Equals(existingConfiguration.FilePath, actualFilePath, StringComparison.OrdinalIgnoreCase))
                {
                    if (existingConfiguration.ReadOnly != readOnly)
                    {
                        throw new ArgumentException(actualFilePath);
                    }
                    // If using the same path and reload the configuration, it will do nothing.
                    return;
                }
                else
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationException, actualFilePath));
                }
            }
            // Init runs inside the write lock, and a config whose Init fails is disposed before
            // the exception propagates, so it is never registered.
            var newConfig = ConfigFactory.CreateInstance(actualFilePath, readOnly);
            try
            {
                newConfig.Init();
            }
            catch
            {
                newConfig?.Dispose();
                throw;
            }
            Configurations[configFullPath] = newConfig;
        }
    }

    private bool IsPathValid(string configFullPath)
    {
        return !configFullPath.Contains(':');
    }

    /// <summary>
    /// Try to get config thrown if not exists.
    /// </summary>
    /// <typeparam name="T">Type that trying to get.</typeparam>
    /// <param name="configKey">Full qualified path to config.</param>
    /// <returns>The configuration with the key.</returns>
    /// <exception cref="Exception">May throw an exception if not match type.</exception>
    public T Get<T>(string configKey) where T : class
    {
        if (!TryGet<T>(configKey, out var value))
        {
            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationException, configKey));
        }
        return value;
    }

    /// <summary>
    /// Try to get config value.
    /// </summary>
    /// <typeparam name="T">Type that trying to get.</typeparam>
    /// <param name="configKey">Full qualified path to config.</param>
    /// <param name="value">The found value.</param>
    /// <returns>Return true if found the key in any configuration.</returns>
    public bool TryGet<T>(string configKey, out T value) where T : class
    {
        value = default;
        // "a/b:appSettings:x" gives path "a/b" and namespace "appSettings:x"; a key without ':'
        // uses the root path "".
        SeperateConfigPathAndNs(configKey, out var currentPath, out var ns);
        var configPath = new ConfigPath(currentPath);
        for (; configPath != null; configPath = configPath.GetParentPath())
        {
            currentPath = configPath.GetPathName();
            // The lock is taken per path level, so a concurrent Load can change results between
            // levels.
            using (locker.EnterReadLockHolder())
            {
                if (Configurations.TryGetValue(currentPath, out var config)
                    && config.TryGet(ns, out var token))
                {
                    // A found key with a null value returns true with value null.
                    value = token?.ToObject<T>();
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Set the configuration value by its path name.
    /// </summary>
    /// <param name="isFullKey">True to use only the configuration at the exact config path; otherwise the parent paths are tried too.</param>
    public void Set<T>(string configKey, T value, bool isFullKey = false) where T : class
    {
        SeperateConfigPathAndNs(configKey, out var currentPath, out var ns);
        var jToken = value == null ? null : JToken.FromObject(value);
        if (isFullKey)
        {
            using (locker.EnterWriteLockHolder())
            {
                if (!Configurations.TryGetValue(currentPath, out var configMatch))
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(
                        ResourceWrapper.WarnConfigurationNoConfigurationFoundInConfigurationKey, configKey));
                }
                configMatch.SetConfig(ns, jToken);
                return;
            }
        }
        else
        {
            // When no level already holds the key, the value is written to the nearest registered
            // configuration.
            IConfiguration firstTimeMatchNamespaceConfig = null;
            var configPath = new ConfigPath(currentPath);
            for (; configPath != null; configPath = configPath.GetParentPath())
            {
                currentPath = configPath.GetPathName();
                using (locker.EnterWriteLockHolder())
                {
                    if (Configurations.TryGetValue(currentPath, out var config))
                    {
                        firstTimeMatchNamespaceConfig ??= config;

                        // The first configuration that already contains the key takes the write,
                        // so parents are only updated when nearer levels lack the key.
                        if (config.TryGet(ns, out var token))
                        {
                            config.SetConfig(ns, jToken);
                            return;
                        }
                    }
                }
            }
            if (firstTimeMatchNamespaceConfig == null)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(
                    ResourceWrapper.WarnConfigurationNoConfigurationFoundInConfigurationKey, configKey));
            }
            // This write happens under the write lock.
            using (locker.EnterWriteLockHolder())
            {
                firstTimeMatchNamespaceConfig.SetConfig(ns, jToken);
            }
        }
    }

    /// <summary>
    /// Remove the configuration value by its path name.
    /// </summary>
    /// <param name="configKey">Full qualified path to config.</param>
    /// <param name="isFullKey">True to use only the configuration at the exact config path; otherwise the parent paths are tried too.</param>
    public void Delete(string configKey, bool isFullKey = false)
    {
        SeperateConfigPathAndNs(configKey, out var currentPath, out var ns);
        if (isFullKey)
        {
            using (locker.EnterWriteLockHolder())
            {
                if (!Configurations.TryGetValue(currentPath, out var configMatch))
                {
                    throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(
                        ResourceWrapper.WarnConfigurationNoConfigurationFoundInConfigurationKey, configKey));
                }
                configMatch.DeleteConfig(ns);
                return;
            }
        }
        else
        {
            // Same lookup order as Set: delete where the key exists, otherwise at the nearest
            // registered configuration.
            IConfiguration firstTimeMatchNamespaceConfig = null;
            var configPath = new ConfigPath(currentPath);
            for (; configPath != null; configPath = configPath.GetParentPath())
            {
                currentPath = configPath.GetPathName();
                using (locker.EnterWriteLockHolder())
                {
                    if (Configurations.TryGetValue(currentPath, out var config))
                    {
                        firstTimeMatchNamespaceConfig ??= config;
                        if (config.TryGet(ns, out var token))
                        {
                            config.DeleteConfig(ns);
                            return;
                        }
                    }
                }
            }
            if (firstTimeMatchNamespaceConfig == null)
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(
                    ResourceWrapper.WarnConfigurationNoConfigurationFoundInConfigurationKey, configKey));
            }
            firstTimeMatchNamespaceConfig.DeleteConfig(ns);
        }
    }

    /// <summary>
    /// Seperate the config key.
    /// </summary>
    /// <param name="configKey">Configuration key.</param>
    /// <param name="configPath">Configuration path for match.</param>
    /// <param name="configNs">Configuration section key.</param>
    private void SeperateConfigPathAndNs(string configKey, out string configPath, out string configNs)
    {
        if (string.IsNullOrEmpty(configKey))
        {
            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationKeyCannotBeEmpty));
        }
        // Only the first ':' separates; later colons remain part of the namespace.
        var split = configKey.IndexOf(':');
        var rootPath = split == -1 ? string.Empty : configKey.Substring(0, split);
        configNs = configKey.Substring(split + 1);
        if (string.IsNullOrEmpty(configNs))
        {
            throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.ErrorConfigurationNamespaceIsEmpty));
        }
        configPath = rootPath;
    }

    /// <summary>
    /// The default instance is created lazily on first access and shares the private constructor
    /// with the test factory.
    /// </summary>
    private static Lazy<ConfigurationManager> defaultLazy = new Lazy<ConfigurationManager>(() => CreateInstanceForTest());

    public void Dispose()
    {
        try
        {
            FrameworkHelper.SafeDispose(locker);
            // After Dispose every locking operation fails, since locker is null.
            locker = null;
            foreach (var config in Configurations.Values)
            {
                FrameworkHelper.SafeDispose(config);
            }
            Configurations.Clear();
        }
        catch (Exception e)
        {
            LogHelper.Log(e);
        }
    }
}
