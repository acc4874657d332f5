/*
 * Holds a string value and an obsolete escape flag; the one-argument constructor sets the flag to
 * false and the copy constructor copies both fields.
 */
using Obnevio.AuditAnalytics.ReportTemplateService;
using Obnevio.AuditAnalytics.Utility;
using System;

namespace WebAuditReport
{
    internal class Operand
    {
        public string val;
        [Obsolete]
        public bool escape;

        public Operand(string val) : this(val, false) { }

        public Operand(string val, bool escape)
        {
            this.val = val;
            this.escape = escape;
        }

        public Operand(Operand op) : this(op.val, op.escape) { }
    }
}
