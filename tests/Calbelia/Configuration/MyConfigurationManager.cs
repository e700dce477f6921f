/*
 * Adds typed properties on top of ConfigurationManager, each mapped to one fixed key under
 * /Calbelia/LocalizationTool. Each getter calls an inherited IConfiguration getter with a default,
 * which is returned when the key is missing. Each setter calls the matching IConfiguration setter,
 * and saving to disk is left to a later Store call by the caller. The instance must be pointed at
 * a file with SetName before these properties are used.
 */
using System;

namespace Calbelia.Configuration
{
	/// <summary>
	/// Summary description for MyConfigurationManager.
	/// </summary>
	public class MyConfigurationManager : ConfigurationManager
	{
        /// <summary>
        /// Every key is an absolute path under /Calbelia/LocalizationTool in the shared XML
        /// configuration.
        /// </summary>
        private const string AUTOMATICALLY_LOADED_PROJECT_PATH = "/Calbelia/LocalizationTool/AutomaticallyLoadedProjectPath";
        private const string DEFAULT_WORKING_CULTURE = "/Calbelia/LocalizationTool/DefaultWorkingCulture";
        private const string CLEAR_LOGS_AFTER_EACH_OPERATION = "/Calbelia/LocalizationTool/ClearLogsAfterEachOperation";
        /// <summary>
        /// The stored element is UpdateWordingLogChangeCasesOnly, the same name the matching
        /// property uses.
        /// </summary>
        private const string UPDATE_WORDING_LOG_CRITICAL_CASES_ONLY = "/Calbelia/LocalizationTool/UpdateWordingLogChangeCasesOnly";
        private const string EXPORT_LOG_CRITICAL_CASES_ONLY = "/Calbelia/LocalizationTool/ExportLogCriticalCasesOnly";
        private const string IMPORT_LOG_CRITICAL_CASES_ONLY = "/Calbelia/LocalizationTool/ImportLogCriticalCasesOnly";


        /// <summary>
        /// Read-only; an absent key gives an empty string.
        /// </summary>
        public string AutomaticallyLoadedProjectPath
        {
            get
            {
                return ((IConfiguration)this).GetString(AUTOMATICALLY_LOADED_PROJECT_PATH, String.Empty);
            }
        }
        
		/// <summary>
		/// Returned by DefaultWorkingCulture when its key is absent.
		/// </summary>
		private const String INVARIANT_CULTURE = "";
        public string DefaultWorkingCulture
        {
            get
            {
                return ((IConfiguration)this).GetString(DEFAULT_WORKING_CULTURE, INVARIANT_CULTURE);
            }
        }

        public bool ClearLogsAfterEachOperation
        {
            get
            {
                // Defaults to true, unlike the other flags, so a file without this key still
                // reports true; MyConfigurationManagerTest relies on that.
                return ((IConfiguration)this).GetBoolean(CLEAR_LOGS_AFTER_EACH_OPERATION, true );
            }
            set
            {
                ((IConfiguration)this).SetBoolean(CLEAR_LOGS_AFTER_EACH_OPERATION, value);
            }
        }

        public bool UpdateWordingLogChangeCasesOnly
        {
            get
            {
                // A missing key reads as false, as it does for the import and export flags below.
                return ((IConfiguration)this).GetBoolean(UPDATE_WORDING_LOG_CRITICAL_CASES_ONLY, false);
            }
            set
            {
                ((IConfiguration)this).SetBoolean(UPDATE_WORDING_LOG_CRITICAL_CASES_ONLY, value );
            }
        }

        public bool ImportLogCriticalCasesOnly
        {
            get
            {
                return ((IConfiguration)this).GetBoolean(IMPORT_LOG_CRITICAL_CASES_ONLY, false);
            }
            set
            {
                ((IConfiguration)this).SetBoolean(IMPORT_LOG_CRITICAL_CASES_ONLY, value );
            }
        }

        public bool ExportLogCriticalCasesOnly
        {
            get
            {
                return ((IConfiguration)this).GetBoolean(EXPORT_LOG_CRITICAL_CASES_ONLY, false );
            }
            set
            {
                ((IConfiguration)this).SetBoolean(EXPORT_LOG_CRITICAL_CASES_ONLY, value );
            }
        }
    }
}
