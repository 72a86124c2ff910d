/*
 * String keys and paths for the beginning balances setup wizard, gathered in one class so the code
 * shares one spelling. They fall into groups: settings node paths with their keys, a help file
 * name, and entity command names. The node paths use a backslash to nest each node under
 * "BBSetup".
 */
namespace Sage.Windows.Forms.CRE.BegBal.SetupWizard
{
    public class BBConstants
    {
        public const string RECONCILEOLDSYSTEM = "ReconcileOldSystem";
        public const string RECONCILENODEPATH = "BBSetup\\ReconcileOldSystem";
        public const string RECONCILEKEY = "Reconciled";
        public const string SUBSEQUENTLAUNCH = "SubsequentLaunch";

        public const string INTERFACESETTINGPATH = "BBSetup\\InterfaceSettings";
        public const string INTERFACESETTINGSESTABLISHED = "InterfaceSettingsEstablished";

        public const string APPAGESELECTNODEPATH = "BBSetup\\APPageSelection";
        public const string SIMPLEDETAILKEY = "DetailPageSelected";
        public const string ENTERPOANDSUBCONTRACT = "EnterPOandSubcontract";

        public const string BEGBALINFOCHMFILENAME = "BegBalInfo.chm";

        public const string ARPAGESELECTNODEPATH = "BBSetup\\ARPageSelection";
        public const string PROGRESSBILLINGDETAIL = "ProgressBillingByContractItem";

        /// <summary>
        /// Same text as the "BeginningBalancesMode" key that BBStaticFunctions reads and writes
        /// under "GeneralSettings".
        /// </summary>
        public const string BEGBALMODESTATUS = "BeginningBalancesMode";

        /// <summary>
        /// Command names have the form "entity commands:operation", and each area has a get command
        /// and an update command.
        /// </summary>
        public const string ARRetrievalCommand = "AR_Entity_Commands:GetARSettings";
        public const string ARUpdateCommand = "AR_Entity_Commands:UpdateARSettings";

        public const string APRetrievalCommand = "AP_Entity_Commands:GetNonSummaryVendors";
        public const string APUpdateCommand = "AP_Entity_Commands:UpdateAPVendors";
        public const string APUpdateCommandWithLog = "AP_Entity_Commands:APUpdateVendorTotalsForSimplePage";
    }
}
