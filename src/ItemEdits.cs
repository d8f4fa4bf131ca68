/*
 * Raises the spirit damage of a fixed set of enemy attack prefabs, and adds matching blunt damage
 * to two of them. editItems walks itemEditNames, finds each name in the supplied prefab list by
 * exact object name, and passes each match to CheckStats. CheckStats picks the spirit value for
 * that name and writes it into the shared damage data of the item's ItemDrop component. A name
 * with no match is logged and skipped, so the other prefabs are still edited.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NorleLix;

public class ItemEdits
{
    /// <summary>
    /// Linear search by exact, case-sensitive object name; the first match wins, and a miss is
    /// logged before null is returned.
    /// </summary>
    private GameObject FindItem(List<GameObject> list, string name)
    {
        var result = list.Find(x => x.name == name);
        if (result != null)
        {
            return result;
        }

        Debug.LogWarning("NorleLix: Item Not Found: " + name);
        return null;
    }

    /// <summary>
    /// A missing name is logged twice, once in FindItem and once here, and the loop moves on to the
    /// next name.
    /// </summary>
    public void editItems(List<GameObject> list)
    {
        foreach (var itemEditName in itemEditNames)
        {
            var item = FindItem(list, itemEditName);
            if (item == null)
            {
                Debug.LogWarning("Could not find: " + itemEditName);
                continue;
            }

            CheckStats(item);
        }
    }

    /// <summary>
    /// Dispatches on the prefab name; a name listed in itemEditNames but absent from this switch
    /// would be found yet left unchanged.
    /// </summary>
    private void CheckStats(GameObject gameObject)
    {
        switch (gameObject.name)
        {
            case "draugr_sword":
                editSpiritDamageStat(gameObject, 25);
                break;
            case "draugr_bow":
            case "draugr_axe":
                editSpiritDamageStat(gameObject, 15);
                break;
            case "skeleton_bow":
            case "skeleton_sword":
            case "Ghost_attack":
                editSpiritDamageStat(gameObject, 10);
                break;
            case "skeleton_bow2":
            case "skeleton_mace":
            case "skeleton_sword2":
            case "gd_king_shoot":
            case "Greydwarf_shaman_attack":
            case "GoblinKing_Beam":
            case "GoblinShaman_attack_fireball":
                editSpiritDamageStat(gameObject, 20);
                break;
            case "imp_fireball_attack":
                editSpiritDamageStat(gameObject, 10);
                break;
        }
    }


    /// <summary>
    /// Spirit is overwritten, but blunt is added to, so each call on skeleton_mace (20) or
    /// imp_fireball_attack (10) raises blunt again by that amount. The object must carry an
    /// ItemDrop component, otherwise the field access throws.
    /// </summary>
    private void editSpiritDamageStat(GameObject gameObject, int spiritDamage)
    {
        var component = gameObject.GetComponent<ItemDrop>();
        component.m_itemData.m_shared.m_damages.m_spirit = spiritDamage;
        if (gameObject.name == "skeleton_mace" || gameObject.name == "imp_fireball_attack")
        {
            component.m_itemData.m_shared.m_damages.m_blunt += spiritDamage;
        }
    }


    /// <summary>
    /// -99 means keep the current value, so editFoodStat(go, hp: 50) changes only m_food and leaves
    /// stamina, eitr, regen and burn time as they were.
    /// </summary>
    private void editFoodStat(GameObject gameObject, int hp = -99, int stam = -99, int eitr = -99, int time = -99,
        int regen = -99)
    {
        var component = gameObject.GetComponent<ItemDrop>();
        component.m_itemData.m_shared.m_food = hp == -99 ? component.m_itemData.m_shared.m_food : hp;
        component.m_itemData.m_shared.m_foodStamina =
            stam == -99 ? component.m_itemData.m_shared.m_foodStamina : stam;
        component.m_itemData.m_shared.m_foodEitr = eitr == -99 ? component.m_itemData.m_shared.m_foodEitr : eitr;
        component.m_itemData.m_shared.m_foodRegen = regen == -99 ? component.m_itemData.m_shared.m_foodRegen : regen;
        component.m_itemData.m_shared.m_foodBurnTime =
            time == -99 ? component.m_itemData.m_shared.m_foodBurnTime : time;
    }


    /// <summary>
    /// Each entry must match a prefab name exactly and also have a case in CheckStats to receive a
    /// value.
    /// </summary>
    private string[] itemEditNames =
    {
        "draugr_sword",
        "draugr_bow",
        "draugr_axe",
        "skeleton_bow",
        "skeleton_mace",
        "skeleton_sword",
        "skeleton_bow2",
        "skeleton_sword2",
        "imp_fireball_attack",
        "Ghost_attack",
        "gd_king_shoot",
        "Greydwarf_shaman_attack",
        "GoblinKing_Beam",
        "GoblinShaman_attack_fireball"
    };
}
