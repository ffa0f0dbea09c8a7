using UnityEngine;

/// <summary>
/// The player's items, kept in PlayerPrefs. Buying them is the store screen's.
/// </summary>
public class StoreManager : MonoBehaviour
{
    // The armour points of each armour kind.
    public int[] armourPackItemCount;

    public int GetMissileCount()
    {
        return PlayerPrefs.GetInt("missileCount");
    }

    public int GetMediPackCount()
    {
        return PlayerPrefs.GetInt("mediPackCount");
    }

    public int GetAirStrikeCount()
    {
        return PlayerPrefs.GetInt("airStrikeCount");
    }

    public void GiveMissile(int amount)
    {
        PlayerPrefs.SetInt("missileCount", GetMissileCount() + amount);
    }

    public void GiveMediPack(int amount)
    {
        PlayerPrefs.SetInt("mediPackCount", GetMediPackCount() + amount);
    }

    public void GiveAirStrike(int amount)
    {
        PlayerPrefs.SetInt("airStrikeCount", GetAirStrikeCount() + amount);
    }

    // -1 when no armour is selected.
    public int GetSelectedArmour()
    {
        return PlayerPrefs.GetInt("selectedArmour", -1);
    }

    public void consumeArmour(int armour)
    {
        PlayerPrefs.SetInt("selectedArmour", -1);
    }
}
