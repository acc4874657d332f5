/*
 * Translates legacy report viewer page URLs into current routes of this application. Aspx picks a
 * branch by page name: "default" goes to the site root, "reportmain" goes to an audit-report route
 * keyed by searchId, and "reportlink" turns its query string into a saved draft report through
 * LoadUrlParams and then opens the draft editor. Any other page, a reportmain without searchId, or
 * a reportlink that yields no draft or throws while converting ends at the NotFound controller's
 * Error action. The InitDefaultContext override adds repository checks that run before the
 * reportmain and reportlink branches, and LoadUrlParams relies on Split to break entry id values
 * into type and value pairs.
 */
using Obnevio.AuditAnalytics.I18n.Properties;
using Obnevio.AuditAnalytics.ProfileManager.Models;
using Obnevio.AuditAnalytics.ReportService;
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.ReportTemplateService.Models;
using Obnevio.AuditAnalytics.Utility;
using Obnevio.AuditAnalytics.Utility.Helper;
using Obnevio.AuditAnalytics.Utility.Web;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Web.Mvc;
using WebAuditReport.Controllers;
using WebAuditReport.Utilities;

namespace WebAuditReport.Controllers
{
    /// <summary>  Controller associated with legacy URLs for the WebReportViewer. </summary>
    public class LegacyRedirectionController : BaseController
    {
        /// <summary>  Setup a context to initializing. </summary>
        protected override void InitDefaultContext()
        {
            // Log attributes are gathered once here so both exceptions below carry the customer
            // id.
            var attrs = HttpExtensions.GetLogAttributes().Append("customer_id", ClaimsReader.CustomerId);
            base.InitDefaultContext();

            // A caller with no allowed repositories fails here; a null list and an empty list are
            // treated alike.
            if (this.AllowedRepositories is null || !this.AllowedRepositories.Any())
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAccesscontrolNoPermission), attrs);
            }
            // Even with allowed repositories, the request fails when no repository is readied for
            // the customer.
            if (this.ReadiedRepositories is null || !this.ReadiedRepositories.Any())
            {
                throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAuditNotReadyForCurrentCustomer), attrs);
            }
        }

        /// <summary>
        /// Entry point for legacy page URLs; page is compared after ToLowerInvariant, so
        /// "ReportMain" and "reportmain" take the same branch.
        /// </summary>
        public async Task<ActionResult> Aspx(string page)
        {
            if ("default".Equals(page.ToLowerInvariant()))
            {
                // Permanent (301) redirect, so clients may cache the move to the root.
                return RedirectPermanent("~/");
            }

            // Runs only after the "default" check, so the root redirect needs no repository
            // permission, while every other page, including unknown ones, must pass the repository
            // checks first.
            InitDefaultContext();
            if ("reportmain".Equals(page.ToLowerInvariant()))
            {
                // Request.Params merges query string, form, cookies and server variables, so
                // searchId and repo may come from any of these.
                string searchId = Request.Params["searchId"];
                if (string.IsNullOrEmpty(searchId))
                {
                    // A missing or empty searchId is logged as not found rather than building a
                    // route with an empty id.
                    _ = LogHelper.Log(ResourceWrapper.WarnResourceNotFound, GetLogAttributes(), new string[] { searchId });
                    // nameof gives "NotFoundController", and stripping "Controller" leaves the
                    // route controller name "NotFound"; the page value is passed along as a route
                    // value.
                    return RedirectToAction("Error", nameof(NotFoundController).Replace("Controller", ""), new { page });
                }

                if (string.IsNullOrEmpty(Request.Params["repo"]))
                {
                    // searchId is URL-encoded as one path segment, e.g. "a b/c" becomes "a+b%2fc",
                    // so slashes in the id cannot add path segments.
                    return RedirectPermanent("~/audit-report/" + HttpUtility.UrlEncode(searchId) + "/");
                }

                // The repo parameter is carried over as the only query parameter of the new route.
                return RedirectPermanent("~/audit-report/" + HttpUtility.UrlEncode(searchId) + "/?" + QueryStringEx.Build("repo", Request.Params["repo"]));
            }
            else if ("reportlink".Equals(page.ToLowerInvariant()))
            {
                // currentRepo may be a base name; it is widened below to a matching allowed
                // repository.
                string currentRepo = Request.Params["repo"];
                NameValueCollection queryString = Request.QueryString;
                // A reportlink with no query keys has nothing to convert, so it falls through to
                // not found.
                // Keys that are not null, as HasKeys, which Mono's request-validation collection does not answer.
                if (queryString.AllKeys.Any(k => k != null))
                {
                    // Picks allowed repositories whose name equals currentRepo or starts with it
                    // followed by "(", ignoring case; for repo "Main", both "main" and "Main(x)"
                    // match but "Main2" does not.
                    string[] candidateRepos = this.AllowedRepositories.Where(it => it.StartsWith(currentRepo + "(", StringComparison.OrdinalIgnoreCase) || it.Equals(currentRepo, StringComparison.OrdinalIgnoreCase)).ToArray();
                    if (candidateRepos is null || candidateRepos.Count() == 0)
                    {
                        // No matching allowed repository stops the request here with an exception
                        // instead of falling through to not found.
                        throw LogHelper.LogWhenThrow(AuditResourceHelper.CreateException(ResourceWrapper.DebugAuditNotReadyForCurrentCustomer), HttpExtensions.GetLogAttributes().Append("customer_id", ClaimsReader.CustomerId));
                    }
                    // A name carrying both "(" and ")" is preferred; with candidates "Main" and
                    // "Main(x)", "Main(x)" is chosen, and "Main" is used only when no candidate
                    // has parentheses.
                    currentRepo = candidateRepos.FirstOrDefault(it => it.Contains("(") && it.Contains(")"));
                    if (string.IsNullOrEmpty(currentRepo))
                    {
                        // Falls back to the first candidate; the array is non-empty here because
                        // of the check above.
                        currentRepo = candidateRepos.First();
                    }
                    try
                    {
                        // Builds and saves a draft from the whole query string against the chosen
                        // repository; the returned short id names the draft in the editor route.
                        string draftId = await this.LoadUrlParams(queryString, currentRepo).ConfigureAwait(false);
                        if (!string.IsNullOrEmpty(draftId))
                        {
                            // Uses a temporary redirect, unlike the permanent ones above; each
                            // call saves a new draft, so the target differs per request.
                            return Redirect("~/reports/draft?action=new&" + QueryStringEx.Build("dataSource", currentRepo, "draftId", draftId));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure while building or saving the draft drops to the not-found
                        // redirect below; the exception object gets the page and query text as its
                        // message arguments.
                        AuditResourceHelper.CreateException(ResourceWrapper.WarnLegacyUrlFailed, ex, GetLogAttributes(), new string[] { page + queryString?.ToString() });
                    }
                }
            }
            // Reached by unknown pages, by reportlink requests without keys, and by reportlink
            // conversions that return no id or throw.
            _ = LogHelper.Log(ResourceWrapper.WarnResourceNotFound, GetLogAttributes(), new string[] { page });
            return RedirectToAction("Error", nameof(NotFoundController).Replace("Controller", ""), new { page });
        }

        /// <summary>
        /// Turns legacy query keys into a SavedReport draft: "repo" is ignored, "entryEvents" and
        /// "rmEvents" set to "1" append fixed event groups, "dispCols" requests a default column
        /// layout, and "cr_entry_id" or "entry_id" becomes a criterion set on resources.localId;
        /// other keys add nothing. The draft is saved through the report template service and its
        /// short id is returned.
        /// </summary>
        private async Task<string> LoadUrlParams(NameValueCollection qString, string dataSource)
        {
            var keys = qString.AllKeys;
            // Starts from empty criterion and event group arrays so each branch below can copy
            // them with ToList and write back without null checks.
            var oldCriteria = new SavedReport
            {
                SchemaId = "lfs",
                WholeCriteria = new WholeCriteriaNode { CriterionSet = new CriterionSetNode[] { } },
                WholeEventSelection = new WholeEventSelectionNode { EventGroupOptions = new EventGroupOptionNode[] { } },
                Version = 3
            };
            // The metadata data source is the repository picked by Aspx, and the same value builds
            // ds, whose FullId is the save target.
            var metadata = new ReportMetadata { DataSource = dataSource };
            var ds = ADataSource.BuildDataSource(this.ClaimsReader.CustomerId, metadata.DataSource, Obnevio.AuditAnalytics.AuditCommon.Settings.Configuration.IsCloud);

            var hasDiplayColumns = false;
            for (int i = 0; i < keys.Length; ++i)
            {
                // NameValueCollection groups repeated keys, so values holds every value sent for
                // this key, e.g. entry_id=a&entry_id=b gives ["a","b"].
                var values = qString.GetValues(keys[i]);
                // The repository arrives as dataSource from the caller, so this key adds nothing
                // to the criteria.
                if (keys[i].Equals("repo"))
                {

                    continue;
                }
                else if (keys[i].Equals("entryEvents"))
                {
                    // Only the first value counts; entryEvents=1 enables the groups, while any
                    // other value, such as 0 or true, skips them.
                    if (values[0] != "1")
                    {
                        continue;
                    }

                    // Copies the current groups and appends six fixed groups, so groups added by
                    // an earlier rmEvents key are kept.
                    List<EventGroupOptionNode> eventGroups = oldCriteria.WholeEventSelection.EventGroupOptions.ToList();
                    eventGroups.Add(new EventGroupOptionNode()
                    {
                        EventGroupId = "LFSViewContent",
                        EventOptions = new EventOptionNode[]
                        {
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_VIEW_DOCUMENT",
                            },
                        },
                    });
                    eventGroups.Add(new EventGroupOptionNode()
                    {
                        EventGroupId = "LFSExportPrint",
                        EventOptions = new EventOptionNode[]
                        {
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_EXPORT_DOC",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_PRINT_DOC",
                            },
                        },
                    });
                    eventGroups.Add(new EventGroupOptionNode()
                    {
                        EventGroupId = "LFSEntry",
                        EventOptions = new EventOptionNode[]
                        {
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_ASSIGN_PROPSET",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_WRITE_SECDESC_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_COPY_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_CREATE_DOCUMENT",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_CREATE_FOLDER",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_CREATE_SHORTCUT",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_DELETE_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_LINK_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_MOVE_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_PURGE_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_RECYCLE_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_RESTORE_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_REVERT_TO_REVISION",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_CREATE_DOCUMENT_SIGNATURE",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_TAG_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_SETPROP_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_PERSISTENT_LOCK_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_PERSISTENT_UNLOCK_ENTRY",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_EXECUTE_BUSINESS_PROCESS",
                            },
                        },
                    });
                    eventGroups.Add(new EventGroupOptionNode()
                    {
                        EventGroupId = "LFSElectronicData",
                        EventOptions = new EventOptionNode[]
                        {
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_DELETE_EDOC",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_PURGE_EDOC",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_RECYCLE_EDOC",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_RESTORE_EDOC",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_WRITE_EDOC",
                            },
                        },
                    });
                    eventGroups.Add(new EventGroupOptionNode()
                    {
                        EventGroupId = "LFSPage",
                        EventOptions = new EventOptionNode[]
                        {
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_COPY_PAGES",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_CREATE_PAGE",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_DELETE_PAGES",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_MODIFY_PAGE",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_MOVE_PAGES",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_PURGE_PAGES",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_RECYCLE_PAGES",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_RESTORE_PAGES",
                            },

                        },
                    });
                    eventGroups.Add(new EventGroupOptionNode()
                    {
                        EventGroupId = "LFSAnnotation",
                        EventOptions = new EventOptionNode[]
                        {
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_CREATE_ANNOT",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_DELETE_ANNOT",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_MODIFY_ANNOT",
                            },
                        },
                    });
                    // Writing back is required because the list is a copy; without it the added
                    // groups would be lost.
                    oldCriteria.WholeEventSelection.EventGroupOptions = eventGroups.ToArray();
                }
                else if (keys[i].Equals("rmEvents"))
                {
                    // Same first-value rule as entryEvents.
                    if (values[0] != "1")
                    {
                        continue;
                    }

                    // Appends two records management groups to whatever groups earlier keys added,
                    // then writes the array back below.
                    List<EventGroupOptionNode> eventGroups = oldCriteria.WholeEventSelection.EventGroupOptions.ToList();
                    eventGroups.Add(new EventGroupOptionNode()
                    {
                        EventGroupId = "LFSRecordsManagementActions",
                        EventOptions = new EventOptionNode[]
                        {
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_CONFIRM_FINAL",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_CONFIRM_TRANSFER",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_CUTOFF",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_FREEZE",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_REVIEW_VITAL_RECORD",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_UNCUTOFF",
                            },
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_UNFREEZE",
                            },
                        },
                    });
                    eventGroups.Add(new EventGroupOptionNode()
                    {
                        EventGroupId = "LFSRecordsManagementFilePlan",
                        EventOptions = new EventOptionNode[]
                        {
                            new EventOptionNode()
                            {
                                EventType = "AUDITEVT_CHANGE_FILEPLAN",
                            },
                        },
                    });

                    oldCriteria.WholeEventSelection.EventGroupOptions = eventGroups.ToArray();
                }
                else if (keys[i].Equals("dispCols"))
                {
                    // Only the presence of dispCols matters; its values are not read, and the
                    // layout is set after the loop so it can see whether an entry id criterion was
                    // added.
                    hasDiplayColumns = true;
                }
                else
                {
                    // Keys are URL-decoded and every "cr_" is removed, so "cr_entry_id" and
                    // "entry_id" both select the entry id branch.
                    var key = Server.UrlDecode(keys[i]).Replace("cr_", "");
                    var criterionSets = oldCriteria.WholeCriteria.CriterionSet.ToList();
                    if (key == "entry_id")
                    {
                        // Adds an empty criterion set for resources.localId; its criterions are
                        // filled in after all values are parsed.
                        criterionSets.Add(new CriterionSetNode
                        {
                            DatafieldId = "resources.localId",
                        });
                        var criterions = new List<CriterionNode>();
                        for (int j = 0; j < values.Length; j++)
                        {
                            // Each value is decoded and split on unescaped '@', e.g. "T@1,2" gives
                            // ["T","1,2"].
                            var splitted = Split(Server.UrlDecode(values[j]), '@');
                            // Only an even number of pieces is used, read as type and value pairs;
                            // "T@1@U" has three pieces and adds nothing for that value.
                            if (splitted.Length % 2 == 0)
                            {
                                for (int k = 0; k < splitted.Length; k += 2)
                                {
                                    criterions.Add(new CriterionNode
                                    {
                                        CriterionDef = new CriterionDefNode
                                        {
                                            Type = splitted[k],
                                        },
                                        Operands = new OperandNode[]
                                        {
                                            new OperandNode
                                            {
                                                // Commas in a value become semicolons, so "1,2" is
                                                // stored as "1;2".
                                                Value = splitted[k + 1].Replace(",", ";"),
                                            },
                                        },
                                    });
                                }
                            }
                        }
                        // Finds the set just added by its field id and attaches all parsed
                        // criterions, possibly none, before the array is written back.
                        criterionSets.First(it => it.DatafieldId == "resources.localId").Criterions = criterions.ToArray();
                        oldCriteria.WholeCriteria.CriterionSet = criterionSets.ToArray();
                    }
                }
            }
            if (hasDiplayColumns)
            {
                // Sets a fixed order of six columns; the entry id column is appended only when an
                // entry id criterion exists, giving seven.
                oldCriteria.ColumnOrderWithWidths = "eventTime:-1,eventName:-1,errorCode:-1,user.userName:-1,resources.fullPath:-1,resources.name:-1";
                if (oldCriteria.WholeCriteria.CriterionSet.Any(it => it.DatafieldId == "resources.localId"))
                {
                    oldCriteria.ColumnOrderWithWidths += ",resources.localId:-1";
                }
            }
            // The draft name is "Draft_" followed by the current DateTime.Now tick count.
            metadata.Name = "Draft_" + DateTime.Now.Ticks.ToString();
            var saveReport = new ReportTemplate()
            {
                Metadata = metadata,
                Content = oldCriteria,
                IsDraft = true
            };

            // The accessor is bound to the caller's customer id, id and name from the claims.
            IReportAccessor reportAccessor = ManualInjection.GetReportTemplateService(this.ClaimsReader.CustomerId, this.ClaimsReader.Id, this.ClaimsReader.Name);
            // The saved template's ShortId is what Aspx puts in the draft editor URL as draftId.
            return (await reportAccessor.SaveReport(ds.FullId, saveReport).ConfigureAwait(false)).ShortId;
        }

        private string[] Split(string input, char token)
        {
            var lastStart = 0;
            var curLength = 0;
            var isEscaping = false;
            var output = new List<string>();
            for (int i = 0; i < input.Length; ++i)
            {
                // curLength counts characters since the last split, including the current one,
                // which is why the token branch subtracts one.
                ++curLength;
                if (isEscaping)
                {
                    isEscaping = false;
                    continue;
                }
                else if (input[i].Equals('\\'))
                {
                    isEscaping = true;
                    continue;
                }
                else if (i == input.Length - 1)
                {
                    // The last character closes the final piece with itself included; this check
                    // comes before the token check.
                    output.Add(input.Substring(lastStart, curLength));
                }
                else if (input[i].Equals(token))
                {
                    // Cuts the piece before the token and restarts counting just after it; for
                    // "a@b" this emits "a" at index 1 and sets lastStart to 2.
                    output.Add(input.Substring(lastStart, curLength - 1));
                    lastStart = i + 1;
                    curLength = 0;
                    continue;
                }
            }
            return output.ToArray();

        }
    }
}
