/*
 * Runs account migration in Awake, keeps the migrated user available through MigratedUser, and
 * turns off install tracking if an account was migrated earlier or just now.
 */
using UnityEngine;
using TorneVik.Common;
using TorneVik.Client.Services;
using Dice.Client.Modules.Localization;
using Cymetec;

namespace Dice.Client
{
	public class InstallTracker : MonoBehaviour
	{
        private static DeviceUserDto _migratedUser;
        
		private void Awake()
		{
			var hasMigratedAccount = NativeMigrator.HasMigratedAccount;
			
			_migratedUser = NativeMigrator.MigrateAccountIfNeeded();

			if (hasMigratedAccount || _migratedUser != null)
			{
				CymetecPlatform.ShouldTrackInstall = false;
			}
		}

		public static DeviceUserDto MigratedUser
		{
			get { return _migratedUser; }
		}
	}
}
