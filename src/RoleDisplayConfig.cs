using UnityEngine;

/// <summary>
/// How a role is shown on the role screens (roleDisplay_mobile, keyed by roleID): its place, equipment, wing and show animations.
/// </summary>
public class RoleDisplayConfig
{
    public int roleID;
    public Vector3 position;
    public int weaponID;
    public int weaponLevel;
    public int headID;
    public int headLevel;
    public int clothID;
    public int clothLevel;
    public int shoesID;
    public int shoesLevel;
    public int glovesID;
    public int glovesLevel;
    public int wingID;
    public uint WingDressID;
    public string[] showAnims;
    public string idleAnim;
    public string[] showVoices;
    public string[] showVFX;
    public string[] preloadAssetbundleList;

    public string GetWeaponAvatar()
    {
        return GetAvatar(weaponID);
    }

    public string GetHeadAvatar()
    {
        return GetAvatar(headID);
    }

    public string GetClothAvatar()
    {
        return GetAvatar(clothID);
    }

    public string GetGlovesAvatar()
    {
        return GetAvatar(glovesID);
    }

    public string GetShoesAvatar()
    {
        return GetAvatar(shoesID);
    }

    /// <summary>
    /// The avatar part of the item, or null when the item table lacks it.
    /// </summary>
    private static string GetAvatar(int iItemID)
    {
        ItemConfig cfg = ItemConfigManager.Instance().GetItemConfigFromCSV((uint)iItemID);
        return cfg != null ? cfg.avatar_part : null;
    }
}
