/*
 * Defines fixed string names under which shared values are stored and looked up; the class holds
 * nothing but public constant fields.
 */
namespace Sage.Windows.Forms.CRE.SetupCentral
{
	/// <summary>
	/// Summary description for CommonlyUsedWorkingSetKeys.
	/// </summary>
	public sealed class CommonlyUsedWorkingSetKeys
	{
        /// <summary>
        /// Each value is a C# constant, so it is copied into every assembly that references it at
        /// compile time; changing a value means rebuilding those assemblies, and lookups match the
        /// text of the value, not the field name.
        /// </summary>
        public const string PreviewMode                 = "PreviewMode";
        public const string SETUPCOMPLETE               = "SetupComplete";
        public const string CONFIGSERVICE               = "ConfigurationService";
        public const string TEXTSERVICE                 = "TextService";
        public const string SERVICEPROXY                = "ServiceProxy";
        /// <summary>
        /// These eight keys share one pattern: a short code followed by Installed.
        /// </summary>
        public const string ARINSTALLED                 = "ARInstalled";
        public const string APINSTALLED                 = "APInstalled";
        public const string JCINSTALLED                 = "JCInstalled";
        public const string GLINSTALLED                 = "GLInstalled";
        public const string PRINSTALLED                 = "PRInstalled";
        public const string CNINSTALLED                 = "CNInstalled";
        public const string CMINSTALLED                 = "CMInstalled";
        public const string TXINSTALLED                 = "TXInstalled";
        public const string WIZTASKID                   = "WizTaskID";
        public const string ACCOUNTINGMETHOD            = "AccountingMethodInfo";
        public const string REPORTTASKRETRIEVEROBJECT   = "ReportTaskRetrieverObject";
        public const string REPORTTASKSXMLFILE          = "ReportTasksXmlFile";
        public const string FILEEXISTS                  = "FileExists";
        public const string PREDETERMINED_SETTINGS_APP_ABBR = "PredetrminedSettingsApplicationAbbr";
	}
}
