using Obnevio.AuditAnalytics.AuditCommon.AccessControl;
using Obnevio.AuditAnalytics.AuditCommon.Authentication;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.Utility.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Http;
using Resources;
using Obnevio.AuditAnalytics.I18n.Properties;
using WebAuditReport.Utilities;

namespace WebAuditReport.ApiControllers
{
    /// <summary>
    /// Base class for audit report related API controllers.
    /// </summary>
    public abstract class ReportBaseController : ApiController
    {
        private IClaimsReader userInfo;
        private IDataSourceAccessControl dsAcl;
        private IReportingClaimsProvider claimsProvider;

        /// <summary>
        /// The HTTP context.
        /// </summary>
        protected HttpContext Context => HttpContext.Current;

        /// <summary>
        /// The repositories which are turned on in the current session for viewing the audit data.
        /// </summary>
        protected string[] Repositories => this.DsAccessControl.GetAllSources(false);

        /// <summary>
        /// The repositories which are turned on in the current session and whose audit data is ready for viewing.
        /// </summary>
        protected string[] ReadyRepositories => this.DsAccessControl.GetAllSources(true);

        /// <summary>
        /// The current claims reader.
        /// </summary>
        protected IClaimsReader UserInfo => this.userInfo ?? (this.userInfo = this.User.GetClaimsReader());

        /// <summary>
        /// The provider is created once per controller instance on first use and reused after that.
        /// </summary>
        private IReportingClaimsProvider ClaimsProvider
        {
            get
            {
                if (this.claimsProvider != null)
                    return this.claimsProvider;
                this.claimsProvider = new LocalReportingClaimsProvider(this.UserInfo, ManualInjection.ProfileManager);
                return this.claimsProvider;
            }
        }

        private IDataSourceAccessControl DsAccessControl
        {
            get
            {
                // The access control is built on first use and depends on ClaimsProvider, which in
                // turn reads UserInfo from the current User.
                return this.dsAcl ?? (this.dsAcl = new DataSourceAccessControl(new DataSourceAccessControlPolicy(), this.ClaimsProvider));
            }
        }

        /// <summary>
        /// The current user's name.
        /// </summary>
        protected string UserName => this.UserInfo.Name;

        /// <summary>
        /// The current user's ID.
        /// </summary>
        protected string UserId => this.UserInfo.Id;

        /// <summary>
        /// The current customer's ID.
        /// </summary>
        protected string CustomerId => this.UserInfo.CustomerId;

        /// <summary>
        /// Common log attributes to be included in a log if it happens to be in a request having to do with audit report.
        /// </summary>
        /// <param name="dataSource">Data source database name for the request. It is optional if it does not exist in the request, e.g. views API.</param>
        /// <returns>A common log attributes object.</returns>
        protected IDictionary<string, object> GetLogAttributes(string dataSource = null) => HttpExtensions.GetLogAttributes().
            Append("customer_id", (object)this.CustomerId).
            Append("user_id", (object)this.UserId).
            Append("data_source", (object)dataSource);

        /// <summary>
        /// Check the permission of the current user for a given data source. If data source is null or empty in cloud mode, it will get the first data source
        /// in the current session if there is any data source. On premise, the empty data source will be rejected.
        /// </summary>
        /// <param name="repository">A data source.</param>
        protected void CheckPermission(ref string repository)
        {
            // Null and empty are treated alike: either one means no source was named, so the
            // caller is given a default source or refused.
            if (string.IsNullOrEmpty(repository))
            {
                if (Obnevio.AuditAnalytics.AuditCommon.Settings.Configuration.IsCloud)
                {
                    // The source list is fetched from access control on every read of
                    // Repositories, so an empty or null list here means the session has no sources
                    // turned on and there is nothing to default to.
                    if (this.Repositories == null || !((IEnumerable<string>)this.Repositories).Any<string>())
                        throw LogHelper.LogWhenThrow((Exception)ResourceWrapper.DebugAccesscontrolNoPermission.CreateException(false), this.GetLogAttributes());
                    // The default is the first source in session order; it is written back through
                    // the ref parameter so later calls build the data source and schema for the
                    // same name.
                    repository = this.Repositories[0];
                    // Returning here skips the CanAccess check below, because the chosen name came
                    // from the session's own list of turned-on sources.
                    return;
                }
                // On premise a source must always be named, so an empty one is rejected as a bad
                // request rather than defaulted.
                throw new HttpException(400, LocalizeStrings.ERROR_REQUIRE_REPOSITORY);
            }
            // A named source is still refused when the session has no sources at all, and this
            // refusal comes before the per-source check.
            if (this.Repositories == null || !((IEnumerable<string>)this.Repositories).Any<string>())
                throw LogHelper.LogWhenThrow((Exception)ResourceWrapper.DebugAccesscontrolNoPermission.CreateException(false), this.GetLogAttributes());
            // Only a non-empty name that access control accepts gets past this point; a refusal is
            // logged with the customer, user and request details before it is thrown.
            if (!this.DsAccessControl.CanAccess(repository))
                throw LogHelper.LogWhenThrow((Exception)ResourceWrapper.DebugAccesscontrolNoPermissionsForReport.CreateException(false), this.GetLogAttributes());
        }

        /// <summary>
        /// Gets the data source type. This method assumes the user permission to the repository has been checked already.
        /// <seealso cref="CheckPermission"/>
        /// </summary>
        /// <param name="query">The query params of the request.</param>
        /// <returns>The data source type.</returns>
        protected ADataSource GetDataSource(Models.QueryParams query)
        {
            // No permission check is made here; callers run CheckPermission first so that an empty
            // repository has already been replaced by the default.
            return this.GetDataSource(query.Repository);
        }

        /// <summary>
        /// Gets the data source type. This method assumes the user permission to the repository has been checked already.
        /// <seealso cref="CheckPermission"/>
        /// </summary>
        /// <param name="dataSource">The data source name (database name).</param>
        /// <returns>The data source type.</returns>
        protected ADataSource GetDataSource(string dataSource)
        {
            // The data source is built from the signed-in user's customer ID, so the same name
            // resolves within the caller's own organisation.
            return ADataSource.BuildDataSource(this.CustomerId, dataSource, Obnevio.AuditAnalytics.AuditCommon.Settings.Configuration.IsCloud);
        }

        /// <summary>
        /// Check the permission for a given data source. It will leave the repository unchanged if it is accessible, or
        /// it will set the repository as one of the current data source. Throw exceptions if none is accessible.
        /// </summary>
        /// <param name="query">The query params of the request.</param>
        protected void CheckPermission(Models.QueryParams query)
        {
            // A property cannot be passed by ref, so the value is copied out, checked and written
            // back, which keeps any default picked in cloud mode.
            string repository = query.Repository;
            this.CheckPermission(ref repository);
            query.Repository = repository;
        }

        /// <summary>
        /// Gets the schema for a given data source. Even though data source is optional when the
        /// cloud mode is on, from user's aspect view, a data source will come along to get what the
        /// schema is according the side bar menus displayed to the users.
        /// For on premise, a data source is required. This method will throw if it is not passed in.
        /// </summary>
        /// <param name="query">The query params of the request.</param>
        /// <returns>The schema information.</returns>
        protected SchemaDetails GetSchema(Models.QueryParams query)
        {
            // A missing query is refused with the same error as a missing repository, because no
            // source can be read from it.
            if (query == null)
                throw new HttpException(400, LocalizeStrings.ERROR_REQUIRE_REPOSITORY);
            // The permission check must run before the schema lookup, since it may fill in the
            // repository that GetDataSource reads from the query.
            this.CheckPermission(query);
            // Schemas are fetched through GetOrAdd, so repeated requests for the same source can
            // reuse an entry instead of loading it again.
            return SchemaDetailsManager.GetOrAdd(this.GetDataSource(query));
        }

        /// <summary>
        /// Gets the schema for a dataSource. Even though data source is optional when the
        /// cloud mode is on, from user's aspect view, a data source will come along to get what the
        /// schema is according the side bar menus displayed to the users. Throw exception if the given
        /// dataSource is null for On Premise.
        /// </summary>
        /// <remarks>
        /// This method will throw the exception if the user doesn't have the access to the given dataSource.
        /// </remarks>
        /// <param name="dataSource">Database name for a data source.</param>
        /// <returns>The schema information.</returns>
        protected SchemaDetails GetSchema(ref string dataSource)
        {
            // The ref parameter lets the caller see the default source picked in cloud mode.
            this.CheckPermission(ref dataSource);
            return SchemaDetailsManager.GetOrAdd(this.GetDataSource(dataSource));
        }

        /// <summary>
        /// Check if a data source is ready for viewing. If not, throw exceptions correspondingly.
        /// </summary>
        /// <param name="dataSource">Database name for a data source.</param>
        protected void CheckDataSourceReady(string dataSource)
        {
            // There is no cloud default here: an empty name is always a bad request.
            if (string.IsNullOrEmpty(dataSource))
                throw new HttpException(400, LocalizeStrings.ERROR_REQUIRE_REPOSITORY);
            // Names are compared without regard to case; a source in the ready list passes with no
            // further checks.
            if (this.ReadyRepositories == null || !((IEnumerable<string>)this.ReadyRepositories).Contains<string>(dataSource, (IEqualityComparer<string>)StringComparer.OrdinalIgnoreCase))
            {
                // A source that is not ready is told apart from one that is not turned on, so the
                // user gets a permission error for an unknown source.
                if (this.Repositories == null || !((IEnumerable<string>)this.Repositories).Contains<string>(dataSource, (IEqualityComparer<string>)StringComparer.OrdinalIgnoreCase))
                    throw LogHelper.LogWhenThrow((Exception)ResourceWrapper.DebugAccesscontrolNoPermissionsForRepository.CreateException(false, dataSource), this.GetLogAttributes());
                // The source is turned on but its audit data is not yet ready for viewing.
                throw LogHelper.LogWhenThrow((Exception)ResourceWrapper.DebugAuditNotReadyForCurrentCustomer.CreateException(false), this.GetLogAttributes());
            }
        }
    }
}
