/*
 * Registers prefabs, recipes and status effects with the running ObjectDB. Each public method
 * hands every list entry to a private Add method. That method first calls IsObjectDBValid and
 * quietly skips the entry if the database is not ready. It also skips entries already registered
 * and logs an error for a null entry or a prefab without ItemDrop.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace NorleLix
{
    public class DatabaseAddMethods
    {
        public void AddItems(List<GameObject> items)
        {
            foreach (GameObject item in items)
            {
                AddItem(item);      
            }
        }
	
        public void AddRecipes(List<Recipe> recipes)
        {
            foreach (var recipe in recipes)
            {
                AddRecipe(recipe);
            }
        }
	
        public void AddStatuseffects(List<StatusEffect> statusEffects)
        {
            foreach (var statusEffect in statusEffects)
            {
                AddStatus(statusEffect);
            }
        }
	
	
        /// <summary>
        /// Ready means the instance exists, holds at least one item and one recipe, and already
        /// resolves the "Amber" prefab.
        /// </summary>
        private bool IsObjectDBValid()
        {
            return ObjectDB.instance != null && ObjectDB.instance.m_items.Count != 0 && ObjectDB.instance.m_recipes.Count != 0 && ObjectDB.instance.GetItemPrefab("Amber") != null;
        }
        
        private void AddStatus(StatusEffect status)
        {
            if (!IsObjectDBValid()) return;
            if (status != null)
            {
                // Duplicates are judged by the status effect's GetHashCode value.
                if (ObjectDB.instance.GetStatusEffect(status.GetHashCode()) == null)
                {
                    ObjectDB.instance.m_StatusEffects.Add(status);
                }
            }
            else
            {
                UnityEngine.Debug.LogError("NorleLix:  " + " - Status not found");
            }
        }
        
        private void AddRecipe(Recipe recipe)
        {
            if (!IsObjectDBValid()) return;
            if (recipe != null)
            {
                // Duplicates are judged by the crafted item's item data, so a second recipe for
                // the same item is not added. m_item must be set.
                if (ObjectDB.instance.GetRecipe(recipe.m_item.m_itemData) == null)
                {
                    ObjectDB.instance.m_recipes.Add(recipe);
                }
            }
            else
            {
                UnityEngine.Debug.LogError("NorleLix:  " + " - Recipe not found");
            }
        }
        
        private void AddItem(GameObject newPrefab)
        {
            if (!IsObjectDBValid()) return;
            ItemDrop item = newPrefab.GetComponent<ItemDrop>();
            if (item != null)
            {
                if (ObjectDB.instance.GetItemPrefab(newPrefab.name) == null)
                {
                    ObjectDB.instance.m_items.Add(newPrefab);
                    // The prefab goes into both the public list and the private m_itemByHash
                    // table, which is reached through reflection and keyed by the name's
                    // GetHashCode, so both hold the new item.
                    Dictionary<int, GameObject> itemByHash =
                        (Dictionary<int, GameObject>)typeof(ObjectDB).GetField("m_itemByHash", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ObjectDB.instance);
                    itemByHash[newPrefab.name.GetHashCode()] = newPrefab;
                }
            }
            else
            {
                Debug.LogError("NorleLix:  " + newPrefab.name + " - ItemDrop not found on prefab");
            }
        }
    }
}
