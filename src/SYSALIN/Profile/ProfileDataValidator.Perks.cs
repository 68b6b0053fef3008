using System.Text;
using UnityEngine;

namespace SYSALIN.Profile
{
	public partial class ProfileDataValidator
	{
		public const int MaxNicknameLength = 32;

		/// <summary>
		/// A random perk from the perks stored under the table's resource path, or null when the
		/// table holds none.
		/// </summary>
		public static ItemDef GetRandomPerkFromTable(string tableId)
		{
			GlobalUpgradeDef[] perks = Resources.LoadAll<GlobalUpgradeDef>(tableId ?? string.Empty);

			if (perks.Length == 0)
			{
				return null;
			}

			return perks[Random.Range(0, perks.Length)];
		}

		/// <summary>
		/// The nickname without control characters, trimmed and cut to MaxNicknameLength; null
		/// gives an empty name.
		/// </summary>
		public static string ValidateNickname(string nickname)
		{
			if (string.IsNullOrEmpty(nickname))
			{
				return string.Empty;
			}

			StringBuilder valid = new StringBuilder(nickname.Length);
			foreach (char c in nickname)
			{
				if (!char.IsControl(c))
				{
					valid.Append(c);
				}
			}

			string result = valid.ToString().Trim();
			return result.Length > MaxNicknameLength ? result.Substring(0, MaxNicknameLength).TrimEnd() : result;
		}
	}
}
