/*
 * Message texts for a rejected and an accepted password change.
 */
namespace AppConstant {
	public static class Constants {
		public const string PASSWORD_CHANGED_INVALID = "Wrong current password.";
		public const string PASSWORD_CHANGED_MSG = "Password changed.";
	}
}
