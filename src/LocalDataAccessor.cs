using UnityEngine;

/// <summary>
/// Guest accounts kept on the device, one per server group: saving null forgets the group's
/// account.
/// </summary>
public static class LocalDataAccessor
{
    private const string GUEST_ACC_KEY = "GuestAcc_";
    private const string GUEST_PASS_KEY = "GuestPass_";

    public static void saveGuestAccPassByGroupId(string groupId, string account, string password)
    {
        if (string.IsNullOrEmpty(account))
        {
            PlayerPrefs.DeleteKey(GUEST_ACC_KEY + groupId);
            PlayerPrefs.DeleteKey(GUEST_PASS_KEY + groupId);
        }
        else
        {
            PlayerPrefs.SetString(GUEST_ACC_KEY + groupId, account);
            PlayerPrefs.SetString(GUEST_PASS_KEY + groupId, password ?? string.Empty);
        }
        PlayerPrefs.Save();
    }

    /// <summary>
    /// { account, password }, or null when the group has no guest account.
    /// </summary>
    public static string[] getGuestAccPassByGroupId(string groupId)
    {
        string account = PlayerPrefs.GetString(GUEST_ACC_KEY + groupId, string.Empty);
        if (string.IsNullOrEmpty(account))
        {
            return null;
        }
        return new string[] { account, PlayerPrefs.GetString(GUEST_PASS_KEY + groupId, string.Empty) };
    }
}
