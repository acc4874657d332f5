using Newtonsoft.Json.Linq;
using System.Web;
using Resources;

namespace WebAuditReport.ChartControl
{
    /// <summary>
    /// Chart Field Info
    /// </summary>
    public class ChartFieldInfo
    {
        /// <summary>
        /// Name.
        /// </summary>
        public string Name;

        /// <summary>
        /// FieldID.
        /// </summary>
        public string FieldID;

        /// <summary>
        /// Constcutor.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fieldId"></param>
        public ChartFieldInfo(string name, string fieldId)
        {
            Name = name;
            FieldID = fieldId;
        }
    }
}
