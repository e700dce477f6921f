/*
 * MyStartupProtocol records which StartupProtocol launch handler ran by adding a fixed amount to
 * the static LaunchCase.Case: 1, 2, 3, 31 or 32. Tests reset the counter to zero, construct the
 * protocol and then read the total back.
 */
using System.IO; 

namespace Calbelia.Configuration.Startup {
	/// <summary>
	/// Summary description for LaunchCase.
	/// </summary>
	public class LaunchCase {

		public static int Case {
			get {
				return m_case;
			}
			set {
				m_case = value;
			}
		}
		
		/// <summary>
		/// Static, so the value carries over between instances and tests; callers reset it
		/// themselves.
		/// </summary>
		private static int m_case = 0;
	}
	
	public class MyStartupProtocol : StartupProtocol {
		
		public MyStartupProtocol(Calbelia.Profile.ISingleSectionProfile profile) : base(profile) {}

		protected override void OnRegularLaunch() {
			LaunchCase.Case += 1;
		}

		protected override void OnFirstLaunchAfterReinstall() {
			LaunchCase.Case += 2;
		}

		/// <summary>
		/// Besides counting, this handler copies the installed resource file to the current user's
		/// path, but only if the install copy exists. The true argument overwrites any existing
		/// user copy.
		/// </summary>
		protected override void OnFirstLaunchAfterInstall() {
			LaunchCase.Case += 3;
			// copy resorce file
			if (File.Exists(Constants.INSTALL_RESOURCE_PATH)) {
				File.Copy(Constants.INSTALL_RESOURCE_PATH, Constants.CURRENT_USER_RESOURCE_PATH, true);
			}
		}

		protected override void OnFirstLaunchAfterBadInstall() {
			LaunchCase.Case += 31;
		}
		
		protected override void OnFirstLaunchAfterBadInstallLimitedRights() {
			LaunchCase.Case += 32;
		}
	}
}
