/*
 * Builds parameterized SQL WHERE fragments from report filter criteria. PredefinedCriterions
 * lazily holds one CriterionDef per CriterionType, pairing a description resource id with an
 * operator template. A Criterion ties such a definition to a column and a list of operands.
 * GetSqlClause hands the operands to RenderSQLString, which writes each operand as a "?"
 * placeholder and adds its value to the shared queryStringParameters dictionary under the next
 * name (param1, param2 and so on), so placeholders and entries keep the same order.
 */
namespace WebAuditReport
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    internal static class PredefinedCriterions
    {
        /// <summary>
        /// Lazy defers building the table until first use, and in the default Lazy mode only one
        /// thread runs the factory. The negate flag turns a template into its opposite, as with
        /// EQUALS and NOT_EQUAL_TO, which both use "=". IN and NOT_IN reuse the EQUALS and
        /// NOT_EQUAL_TO descriptions.
        /// </summary>
        static readonly Lazy<Dictionary<CriterionType, CriterionDef>> criterions = new(() =>
        {
            //criterionType, description Id, SQL operator
            return new Dictionary<CriterionType, CriterionDef>
            {
                {CriterionType.LESS_THAN, new CriterionDef (CriterionType.LESS_THAN, "CRITERION_TYPE_LESS_THAN_DESC", "<", false) },
                {CriterionType.GREATER_THAN, new CriterionDef(CriterionType.GREATER_THAN, "CRITERION_TYPE_GREATER_THAN_DESC", ">", false) },
                {CriterionType.EQUALS, new CriterionDef(CriterionType.EQUALS, "CRITERION_TYPE_EQUALS_DESC", "=", false) },
                {CriterionType.NOT_EQUAL_TO, new CriterionDef(CriterionType.NOT_EQUAL_TO, "CRITERION_TYPE_NOT_EQUAL_TO_DESC", "=", true) },
                {CriterionType.GREATER_EQUAL, new CriterionDef(CriterionType.GREATER_EQUAL, "CRITERION_TYPE_GREATER_EQUAL_DESC", ">=", false) },
                {CriterionType.LESS_EQUAL, new CriterionDef(CriterionType.LESS_EQUAL, "CRITERION_TYPE_LESS_EQUAL_DESC", "<=", false) },
                {CriterionType.LIKE, new CriterionDef(CriterionType.LIKE, "CRITERION_TYPE_LIKE_DESC", "{0} LIKE '%' + {1} + '%'", false) },
                {CriterionType.UNLIKE, new CriterionDef(CriterionType.UNLIKE, "CRITERION_TYPE_UNLIKE_DESC", "{0} LIKE '%' + {1} + '%'", true) },
                {CriterionType.EQUAL_TO_STRING, new CriterionDef(CriterionType.EQUAL_TO_STRING, "CRITERION_TYPE_EQUAL_TO_STRING_DESC", "{0} = {1}", false) },
                {CriterionType.NOT_EQUAL_TO_STRING, new CriterionDef(CriterionType.NOT_EQUAL_TO_STRING, "CRITERION_TYPE_NOT_EQUAL_TO_STRING_DESC", "{0} = {1}", true) },
                {CriterionType.CONTAINS_WORD, new CriterionDef(CriterionType.CONTAINS_WORD, "CRITERION_TYPE_CONTAINS_WORD_DESC", "{0} CONTAINS '%' + {1} + '%'", false) },
                {CriterionType.NOT_CONTAINS_WORD, new CriterionDef(CriterionType.NOT_CONTAINS_WORD, "CRITERION_TYPE_NOT_CONTAINS_WORD_DESC", "{0} CONTAINS '%' + {1} + '%'", true) },
                {CriterionType.ALL_ON, new CriterionDefHex (CriterionType.ALL_ON, "CRITERION_TYPE_ALL_ON_DESC", "{0} & {1} = {1}", false) },
                {CriterionType.SOME_ON, new CriterionDefHex (CriterionType.SOME_ON, "CRITERION_TYPE_SOME_ON_DESC", "{0} & {1} <> 0", false) },
                {CriterionType.ALL_OFF, new CriterionDefHex (CriterionType.ALL_OFF, "CRITERION_TYPE_ALL_OFF_DESC", "{0} & {1} = 0", false) },
                {CriterionType.IN_DATE_RANGE, new CriterionDefDateRange (CriterionType.IN_DATE_RANGE, "CRITERION_TYPE_IN_DATE_RANGE_DESC") },
                {CriterionType.EQUAL_TO_TRUSTEE, new CriterionDef(CriterionType.EQUAL_TO_TRUSTEE, "CRITERION_TYPE_EQUAL_TO_TRUSTEE_DESC", "=", false) },
                {CriterionType.NOT_EQUAL_TO_TRUSTEE, new CriterionDef(CriterionType.NOT_EQUAL_TO_TRUSTEE, "CRITERION_TYPE_NOT_EQUAL_TO_TRUSTEE_DESC", "=", true) },
                {CriterionType.IN, new CriterionDef(CriterionType.IN, "CRITERION_TYPE_EQUALS_DESC", "{0} IN ({1})", false) },
                {CriterionType.NOT_IN, new CriterionDef(CriterionType.NOT_IN, "CRITERION_TYPE_NOT_EQUAL_TO_DESC", "{0} NOT IN ({1})", true) },
            };
        });

        private static IDictionary<CriterionType, CriterionDef> Criterions { get { return criterions.Value; } }
        /// <summary>
        /// Returns a new array on each call, so callers cannot change the table through it.
        /// </summary>
        public static IEnumerable<CriterionDef> CriterionDefs { get => Criterions.Values.ToArray(); }


        /// <summary>
        /// find by criterion type
        /// </summary>
        /// <param name="type">criterion type to find</param>
        /// <returns>null if there is no criterion type mathes</returns>
        public static CriterionDef Find(CriterionType type)
        {
            if (Criterions.TryGetValue(type, out var def))
            {
                return def;
            }
            return null;
        }
    }

    /// <summary>
    /// 代表用在 SQL 轉換之前的 Criteria。
    /// </summary>
    class Criterion
    {
        #region Construction & Properties

        /// <summary>
        /// initialize criterion with specific criterion type and field name
        /// </summary>
        /// <param name="type"></param>
        /// <param name="field"></param>
        public Criterion(CriterionType type, string field)
        {
            // Find returns null for a type absent from the predefined table, and that null is
            // stored as is.
            var definition = PredefinedCriterions.Find(type);
            this.definition = definition;
            this.field = field;
        }

        public string Name
        {
            get { return definition.name; }
        }

        /// <summary>
        /// 得到 criterion type 的長描述編號。
        /// </summary>
        public string LongName
        {
            // Example: EQUALS gives "CRITERION_TYPE_EQUALS_LONG_DESC". The id is built from the
            // enum name, not looked up.
            get { return string.Format("CRITERION_TYPE_{0}_LONG_DESC", CriterionType); }
        }

        /// <summary>
        /// 取得 Criterion Type。
        /// </summary>
        public CriterionType CriterionType
        {
            get { return this.definition.type; }
        }

        #endregion

        #region APIs

        /// <summary>
        /// Operands accumulate in order. With several operands the rendered pieces are joined by
        /// OR, or by AND for negated definitions.
        /// </summary>
        public void AddOperand(Operand op)
        {
            operands.Add(op);
        }

        public void AddOperands(IEnumerable<Operand> ops)
        {
            operands.AddRange(ops);
        }

        public IEnumerable<Operand> Operands { get { return operands; } }

        /// <summary>
        /// For tricky处理路径过滤.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="param"></param>
        /// <param name="queryStringParameters"></param>
        /// <param name="whereArg"></param>
        /// <returns></returns>
        public string GetSqlClause(DisplayFilterType type, OverallReportParams param, Dictionary<string, object> queryStringParameters, string whereArg)
        {
            // A non-empty whereArg replaces the stored field name as the column written into the
            // SQL.
            string fieldName = string.IsNullOrEmpty(whereArg) ? this.field : whereArg;
            if (type == DisplayFilterType.PATH)
            {
                // 这里把Β字符换成/字符串，为了处理符合准则的路径结果
                List<Operand> ops = operands.Select(o => new Operand(o) { val = StringUtil.SwapSlashes(o.val) }).ToList(); ;
                return this.definition.RenderSQLString(fieldName, type, ops, param, queryStringParameters);
            }
            else
            {
                // Every other display type, SID included, passes the stored operands, and the
                // definition decides from the type whether SID conversion applies.
                return this.definition.RenderSQLString(fieldName, type, operands, param, queryStringParameters);
            }
        }

        /// <summary>
        /// clear condition
        /// </summary>
        public void ClearOperands()
        {
            // With no operands RenderSQLString returns an empty string, so a cleared criterion
            // adds nothing to the query.
            this.operands.Clear();
        }

        #endregion

        #region Data Members

        CriterionDef definition;

        string field;
        private List<Operand> operands = [];

        #endregion

        /// <summary>
        /// Passes only the operand values. The base CriterionDef ignores them and returns
        /// "{fieldType} {type}".
        /// </summary>
        internal string GetTrackableQuery(OverallReportParams param, DataFieldType fieldType) => definition.GetTrackableQuery(param, fieldType, operands.Select(op => op.val).ToArray());
    }

    /// <summary>
    /// PredefinedCriterions hands the same CriterionDef instance to every Criterion of its type, so
    /// any change to its fields affects all of them. Per-query data travels only through method
    /// parameters and queryStringParameters.
    /// </summary>
    internal class CriterionDef
    {
        #region Construction & Properties

        public CriterionDef(CriterionType type, string name, string op, bool negate)
        {
            this.type = type;
            this.name = name;
            // 若operator没有指定替换符区域，则自动地将原来表达式变成这样：{0} op {1}
            this.origOp = op;
            // Example: "<" becomes "{0} < {1}", while "{0} IN ({1})" already has both placeholders
            // and stays as it is.
            if (op.IndexOf("{0}") == -1)
                op = "{0} " + op;
            if (op.IndexOf("{1}") == -1)
                op += " {1}";
            this.op = op;
            this.negate = negate;
        }

        /// <summary>
        /// Leaves op, origOp and negate at their defaults: null, null and false.
        /// </summary>
        public CriterionDef(CriterionType type, string name)
        {
            this.type = type;
            this.name = name;
        }

        #endregion

        #region Method

        private string RenderImpl(string field, string operand, Dictionary<string, object> queryStringParameters, string exp)
        {
            StringBuilder sb = new StringBuilder();
            // IN and NOT_IN expand one operand string into a list. The string is split on
            // semicolons and spaces, with empty pieces dropped, and each piece is bound as its own
            // parameter. The single "?" in exp is then replaced by one "?" per piece. Example:
            // operand "3; 5" with an empty dictionary and exp "f IN (?)" adds param1=3 and
            // param2=5 and gives "f IN (?, ?)". negate is not applied here because NOT_IN's
            // template carries NOT itself.
            if (type == CriterionType.IN || type == CriterionType.NOT_IN)
            {
                string names = "";
                string[] operands = operand.Split("; ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string sOperand in operands)
                {
                    // The new name follows the entries already present, for example param3 after
                    // two earlier parameters.
                    var parameterNameIndex = queryStringParameters.Count + 1;
                    // Pieces that are not 32-bit integers are bound as strings. The others are
                    // bound as numbers, with long and then decimal tried if the Int32 conversion
                    // throws.
                    if (!Int32.TryParse(sOperand, out _))
                    {
                        queryStringParameters.Add("param" + parameterNameIndex.ToString(), sOperand);
                    }
                    else
                    {
                        try
                        {
                            queryStringParameters.Add("param" + parameterNameIndex.ToString(), Convert.ToInt32(sOperand));
                        }
                        catch (OverflowException)
                        {
                            queryStringParameters.Add("param" + parameterNameIndex.ToString(), Convert.ToInt64(sOperand));
                        }
                        catch (Exception)
                        {
                            queryStringParameters.Add("param" + parameterNameIndex.ToString(), Convert.ToDecimal(sOperand));
                        }
                    }

                    if (names == "")
                    {
                        names = "?";
                    }
                    else
                    {
                        names += ", ?";
                    }
                }
                // An operand with no pieces leaves names empty, so the "?" is removed from the
                // template.
                sb.Append(exp.Replace("?", names));
            }
            else
            {
                // Negated forms also match NULL columns. Example: NOT_EQUAL_TO on field x gives
                // "(NOT (x = ?) OR x IS NULL)", with one parameter bound to the operand.
                if (negate)
                {
                    sb.Append("(NOT (");
                }
                var parameterNameIndex = queryStringParameters.Count + 1;
                queryStringParameters.Add("param" + parameterNameIndex.ToString(), operand);
                sb.Append(exp);
                if (negate)
                {
                    sb.AppendFormat(") OR {0} IS NULL)", field);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 轉成可用在 SQL 上的語法。
        /// </summary>
        /// <param name="field"></param>
        /// <param name="operand"></param>
        /// <param name="param"></param>
        /// <param name="queryStringParameters"></param>
        /// <returns></returns>
        public virtual string RenderSQLWithOneOperand(string field, string operand, OverallReportParams param, Dictionary<string, object> queryStringParameters)
        {
            // exp is the completed template with the field as {0} and "?" as {1}, for example "x
            // >= ?". The operand value is bound separately and never written into the text.
            string exp = string.Format(op, field, "?");
            return RenderImpl(field, operand, queryStringParameters, exp);
        }

        /// <summary>
        /// 轉成可用在 SQL 上的語法。
        /// </summary>
        /// <param name="field"></param>
        /// <param name="operand"></param>
        public virtual string RenderSQLWithOneOperand(string field, Operand operand, OverallReportParams param, Dictionary<string, object> queryStringParameters)
        {
            string exp = string.Format(op, field, "?");
            return RenderImpl(field, operand.val, queryStringParameters, exp);
        }

        /// <summary>
        /// 轉成可用在 SQL 上的語法。
        /// </summary>
        /// <param name="field"></param>
        /// <param name="operand"></param>
        public virtual string RenderErrorCodeSQLString(string field, string operand, Dictionary<string, object> queryStringParameters)
        {
            // just deal with errorCode
            if (field != "errorCode")
                return string.Empty;
            // For IN, an operand of "true" or "false" in any case is compared with = instead of
            // IN. RenderImpl still binds it as a string, because the type is IN.
            if (type == CriterionType.IN)
            {
                if (bool.TrueString.Equals(operand, StringComparison.OrdinalIgnoreCase) ||
                    bool.FalseString.Equals(operand, StringComparison.OrdinalIgnoreCase))
                {
                    return RenderImpl(field, operand, queryStringParameters, $"{field} = ?");
                }
            }
            string exp = string.Format(op, field, "?");
            return RenderImpl(field, operand, queryStringParameters, exp);
        }

        /// <summary>
        /// 轉成可用在 SQL 上的語法。
        /// </summary>
        /// <param name="field"></param>
        /// <param name="operands"></param>
        public virtual string RenderSQLString(string field, List<string> operands, OverallReportParams param, Dictionary<string, object> queryStringParameters)
        {
            // No operands means no condition, and the empty string lets callers skip this
            // criterion.
            if (operands.Count == 0)
            {
                return "";
            }

            // 身份的处理比较特殊，要做不同转码
            if (field == "event_trustee_sid" || field == "sid"
                || field == "trustee_sid" || field == "old_owner_sid"
                || field == "new_owner_sid" || field == "group_sid")
            {
                return RenderSIDSQLString(field, operands, queryStringParameters);
            }
            // 非身份的处理
            if (operands.Count == 1)
            {
                if (field == "errorCode")
                {
                    // errorCode gets its own rendering only with a single operand. With several
                    // operands, each one goes through RenderSQLWithOneOperand.
                    return RenderErrorCodeSQLString(field, operands[0], queryStringParameters);
                }

                return RenderSQLWithOneOperand(field, operands[0], param, queryStringParameters);
            }

            // Example: EQUALS on x with ["a","b"] gives "x = ? OR x = ?" and binds param1=a,
            // param2=b. NOT_EQUAL_TO gives "(NOT (x = ?) OR x IS NULL) AND (NOT (x = ?) OR x IS
            // NULL)". No outer parentheses are added.
            var sb = new StringBuilder();
            bool first = true;
            foreach (var op in operands)
            {
                if (!first)
                {
                    sb.Append(this.negate ? " AND " : " OR ");
                }
                else
                {
                    first = false;
                }
                sb.Append(RenderSQLWithOneOperand(field, op, param, queryStringParameters));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Follows the same rules as the string overload, except that DisplayFilterType.SID chooses
        /// the SID path instead of the column name, and errorCode has no special case.
        /// </summary>
        public virtual string RenderSQLString(string field, DisplayFilterType type, List<Operand> operands, OverallReportParams param, Dictionary<string, object> queryStringParameters)
        {
            if (operands.Count == 0)
            {
                return "";
            }

            // 身份的处理比较特殊，要做不同转码
            if (type == DisplayFilterType.SID)
            {
                List<string> newOperands = new List<string>();
                foreach (Operand operand in operands)
                {
                    newOperands.Add(operand.val);
                }
                return RenderSIDSQLString(field, newOperands, queryStringParameters);
            }
            // 非身份的处理
            if (operands.Count == 1)
            {
                return RenderSQLWithOneOperand(field, operands[0], param, queryStringParameters);
            }
            var sb = new StringBuilder();
            bool first = true;
            foreach (var op in operands)
            {
                if (!first)
                {
                    sb.Append(this.negate ? " AND " : " OR ");
                }
                else
                {
                    first = false;
                }
                sb.Append(RenderSQLWithOneOperand(field, op, param, queryStringParameters));
            }
            return sb.ToString();

        }

        /// <summary>
        /// Every operand is converted by SidHelper.ToBase64 and bound first, and then the text is
        /// built with one "?" per operand in the same order. A conversion failure is logged at
        /// debug level and rethrown as a localized invalid-SID exception, leaving any parameters
        /// already added for earlier operands in the dictionary.
        /// </summary>
        private string RenderSIDSQLString(string field, List<string> operands,
            Dictionary<string, object> queryStringParameters)
        {
            for (int i = 0; i < operands.Count; i++)
            {
                string operand = operands[i];
                try
                {
                    var actualOperand = Obnevio.AuditAnalytics.Utility.Helper.SidHelper.ToBase64(operand);
                    queryStringParameters.Add("param" + (queryStringParameters.Count + 1).ToString(), actualOperand);
                }
                catch (Exception ex)
                {
                    Obnevio.AuditAnalytics.Utility.Helper.LogHelper.DebugLevelLog(ex,
                        Obnevio.AuditAnalytics.Utility.Helper.LogHelper.BuildAttributes("sidString", operand.ToString()));
                    throw Obnevio.AuditAnalytics.Utility.Helper.LogHelper.LogWhenThrow(
                        Obnevio.AuditAnalytics.Utility.Helper.AuditResourceHelper.CreateException(
                            Obnevio.AuditAnalytics.I18n.Properties.ResourceWrapper.DebugValidationInvalidSid,
                            false, operand));
                }
            }

            if (operands.Count == 1)
            {
                // Unlike RenderImpl, negation here adds NOT (...) without an IS NULL branch.
                // NOT_IN is left unwrapped because its template already negates. Example:
                // NOT_EQUAL_TO_TRUSTEE on sid gives "NOT (sid = ?)".
                return !negate || type == CriterionType.NOT_IN
                    ? $"{string.Format(op, field, "?")}"
                    : $"{"NOT ("}{string.Format(op, field, "?")}{")"}";
            }

            var sb = new StringBuilder();
            bool first = true;
            foreach (var operand in operands)
            {
                if (!first)
                {
                    sb.Append(this.negate ? " AND " : " OR ");
                }
                else
                {
                    first = false;
                }

                // Several operands give one placeholder each. For example, IN on sid with two SIDs
                // gives "sid IN (?) OR sid IN (?)".
                var sqlPart = this.negate && type != CriterionType.NOT_IN
                    ? $"{"NOT ("}{string.Format(op, field, "?")}{")"}"
                    : $"{string.Format(op, field, "?")}";
                sb.Append(sqlPart);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 該定義中的參數是否被使用中。
        /// </summary>
        /// <param name="operands"></param>
        /// <returns></returns>
        public virtual bool InUse(List<Operand> operands)
        {
            // In this base rule, a definition is in use when it has at least one operand.
            return operands.Count > 0;
        }

        #endregion
        #region Data Members
        public CriterionType type;
        public string name;
        /// <summary>
        /// After the four-argument constructor, op always holds both {0} and {1}.
        /// </summary>
        protected string op;
        /// <summary>
        /// origOp keeps the operator exactly as passed, before any placeholders were added.
        /// </summary>
        protected string origOp;
        /// <summary>
        /// negate makes multi-operand lists join with AND and wraps each piece in NOT.
        /// </summary>
        protected bool negate;
        #endregion

        /// <summary>
        /// 轉成可用在埋點上的語法。
        /// </summary>
        /// <returns></returns>
        internal virtual string GetTrackableQuery(OverallReportParams param, DataFieldType fieldType, params string[] operands) => ($"{fieldType} {type}");
    }
}
