/*
 * Starts the mod as a BepInEx plugin. Awake builds an inactive prefab holder that survives scene
 * loads, loads the embedded materials through ModResourceLoader, and then applies all Harmony
 * patches in this assembly; OnDestroy removes them by this plugin's Harmony id. The
 * ZNetScene.Awake prefix builds material packs and sets up the fur randomizer for six creature
 * prefabs once per game session, guarded by a static flag that the Game.Awake prefix clears.
 * Another prefix replaces the game's level visualization, and the Character.OnDeath prefix copies
 * a dying creature's materials onto its ragdoll prefab.
 */
using BepInEx;
using HarmonyLib;
using System;
using UnityEngine;

namespace NorleLix
{
    /// <summary>
    /// The GUID also names the Harmony instance, so all of this plugin's patches can be removed by
    /// that id alone.
    /// </summary>
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    public class Launch : BaseUnityPlugin
    {
        public const string PluginGUID = "brivovel.beldevio.NorleLix";
        public const string PluginName = "NorleLix";
        public const string PluginVersion = "1.0.2";
        private readonly Harmony harmony = new Harmony(PluginGUID);

        public static GameObject gui;
        public static GameObject gui2;

        public static GameObject RootObject;
        public static GameObject PrefabContainer;
        public static ModResourceLoader modResourceLoader = new ModResourceLoader();
        public static ItemEdits itemEdits = new ItemEdits();
        public static DatabaseAddMethods databaseAddMethods = new DatabaseAddMethods();
        public static MonsterManager monsterSpiritResistanceManager = new MonsterManager();
        public static BuildPieceTargeting pieceTargeting = new BuildPieceTargeting();
        public static ItemSetBuilder itemSetBuilder = new ItemSetBuilder();
        /// <summary>
        /// Order matters: the container must exist before cloneMe is used, and materials load
        /// before patching so the ZNetScene patch hands a filled modResourceLoader to
        /// createMaterialPacks.
        /// </summary>
        private void Awake()
        {
            createPrefabContainer();
            modResourceLoader.loadAssets();
            harmony.PatchAll();
        }

        private void OnDestroy()
        {
            harmony.UnpatchAll(harmony.Id);
        }

        /// <summary>
        /// DontDestroyOnLoad keeps the root across scene loads. The Prefabs child is inactive, so
        /// clones placed under it are inactive too and their components do not get Awake.
        /// </summary>
        public void createPrefabContainer()
        {
            RootObject = new GameObject("_ValheimReforgedRoot");
            DontDestroyOnLoad(RootObject);
            PrefabContainer = new GameObject("Prefabs");
            PrefabContainer.transform.parent = RootObject.transform;
            PrefabContainer.SetActive(false);
        }

        /// <summary>
        /// Requires createPrefabContainer to have run, because PrefabContainer is null before that.
        /// The rename drops the "(Clone)" suffix that Unity adds.
        /// </summary>
        public static GameObject cloneMe(GameObject source, String name)
        {
            GameObject clone = UnityEngine.MonoBehaviour.Instantiate(source, PrefabContainer.transform);
            clone.name = name;
            return clone;
        }

        /// <summary>
        /// The database counts as ready when the instance exists, items and recipes are non-empty,
        /// and the Amber prefab can be found.
        /// </summary>
        private static bool IsObjectDBValid()
        {
            return ObjectDB.instance != null
                && ObjectDB.instance.m_items.Count != 0
                && ObjectDB.instance.m_recipes.Count != 0
                && ObjectDB.instance.GetItemPrefab("Amber") != null;
        }

        /// <summary>
        /// Clearing the flag when a new Game starts lets the ZNetScene setup run again in the next
        /// session.
        /// </summary>
        [HarmonyPatch(typeof(Game), nameof(Game.Awake))]
        public static class Game_Awake_Patch
        {
            public static void Prefix()
            {
                ZNetScene_Awake_Patch.hasSpawned = false;
            }
        }

        [HarmonyPatch(typeof(ObjectDB), nameof(ObjectDB.CopyOtherDB))]
        public static class ObjectDB_CopyOtherDB_Patch
        {
            public static void Postfix()
            {
                if (!Launch.IsObjectDBValid())
                {
                    return;
                }
            }
        }

        [HarmonyPatch(typeof(ObjectDB), nameof(ObjectDB.Awake))]
        public static class ObjectDB_Awake_Patch
        {
            public static void Postfix()
            {
                if (!Launch.IsObjectDBValid())
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Runs before the original OnDeath, so ragdoll prefabs already carry the creature's
        /// current materials when its death effects are spawned. The materials are written to the
        /// prefab itself and stay on it for later deaths.
        /// </summary>
        [HarmonyPatch(typeof(Character), nameof(Character.OnDeath))]
        public static class Character_OnDeath_Patch
        {
            public static bool hasSpawned = false;
            public static void Prefix(Character __instance)
            {
                if (__instance != null)
                {

                    foreach (var effect in __instance.m_deathEffects.m_effectPrefabs)
                    {
                            // Only effect prefabs with a Ragdoll are changed. Even then, the
                            // change needs a LevelEffects on the creature with at least one
                            // material and a main model on the ragdoll.
                            Ragdoll component = effect.m_prefab.GetComponent<Ragdoll>();

                            if (component != null)
                            {
                                LevelEffects originalMesh = __instance.GetComponentInChildren<LevelEffects>();
                                if (  originalMesh != null)
                                {
                                    if(originalMesh.m_mainRender != null && originalMesh.m_mainRender.sharedMaterials.Length > 0 && component.m_mainModel!=null)
                                    component.m_mainModel.sharedMaterials = originalMesh.m_mainRender.sharedMaterials;
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogWarning("Instance dont yet exists");
                }

            }
        }

        /// <summary>
        /// The prefix always returns false, so the game's own SetupLevelVisualization never runs
        /// and this code fully replaces it.
        /// </summary>
        [HarmonyPatch(typeof(LevelEffects), "SetupLevelVisualization")]
        public static class LevelEffects_SetupLevelVisualization_Patch
        {
            public static bool hasSpawned = false;
            public static bool Prefix(LevelEffects __instance, int level)
            {
                // Setups start at level 2, so level n reads index n - 2 and needs at least n - 1
                // entries. Level 3 reads index 1 and needs Count >= 2; level 1 or below changes
                // nothing.
                if (level <= 1 || (__instance.m_levelSetups.Count < level - 1))
                {
                    return false;
                }
                LevelEffects.LevelSetup levelSetup = __instance.m_levelSetups[level - 2];
                __instance.transform.localScale = new Vector3(levelSetup.m_scale, levelSetup.m_scale, levelSetup.m_scale);
                if (__instance.m_mainRender != null)
                {
                    // The first material is copied before tinting, so the shared asset used by
                    // other instances keeps its colors.
                    Material[] sharedMaterials = __instance.m_mainRender.sharedMaterials;
                    sharedMaterials[0] = new Material(sharedMaterials[0]);
                    sharedMaterials[0].SetFloat("_Hue", levelSetup.m_hue);
                    sharedMaterials[0].SetFloat("_Saturation", levelSetup.m_saturation);
                    sharedMaterials[0].SetFloat("_Value", levelSetup.m_value);
                    if (levelSetup.m_setEmissiveColor)
                        sharedMaterials[0].SetColor("_EmissionColor", levelSetup.m_emissiveColor);
                    __instance.m_mainRender.sharedMaterials = sharedMaterials;
                    // Cached under prefab name plus level, e.g. "Wolf" at level 3 gives "Wolf3",
                    // replacing any earlier entry for that key.
                    string key = Utils.GetPrefabName(__instance.m_character.gameObject) + level.ToString();
                    LevelEffects.m_materials[key] = sharedMaterials[0];
                }
                if (__instance.m_baseEnableObject != null)
                    __instance.m_baseEnableObject.SetActive(false);
                if (levelSetup.m_enableObject == null)
                    return false;
                levelSetup.m_enableObject.SetActive(true);

                return false;
            }
        }

        [HarmonyPatch(typeof(ZNetScene), nameof(ZNetScene.Awake))]
        public static class ZNetScene_Awake_Patch
        {
            public static bool hasSpawned = false;
            public static void Prefix(ZNetScene __instance)
            {
                if (__instance == null)
                {
                    Debug.LogWarning("NorleLix: No ZnetScene found");
                }
                else
                {
                    // Later ZNetScene.Awake calls in the same session stop here until Game.Awake
                    // clears the flag.
                    if (hasSpawned)
                    {
                        return;
                    }
                    // Packs are built before any fur setup. A name that Find does not match gives
                    // null, which is passed on unchanged.
                    itemSetBuilder.createMaterialPacks(modResourceLoader);
                    GameObject wolfPrefab = __instance.m_prefabs.Find((GameObject x) => x.name == "Wolf");
                    GameObject neckPrefab = __instance.m_prefabs.Find((GameObject x) => x.name == "Neck");
                    GameObject hare = __instance.m_prefabs.Find((GameObject x) => x.name == "Hare");
                    GameObject seaSerpent = __instance.m_prefabs.Find((GameObject x) => x.name == "Serpent");
                    GameObject drake = __instance.m_prefabs.Find((GameObject x) => x.name == "Hatchling");
                    GameObject lox = __instance.m_prefabs.Find((GameObject x) => x.name == "Lox");
                    
                    itemSetBuilder.setupFurRandomizerForMonster(wolfPrefab);
                    itemSetBuilder.setupFurRandomizerForMonster(neckPrefab);
                    itemSetBuilder.setupFurRandomizerForMonster(hare);
                    itemSetBuilder.setupFurRandomizerForMonster(seaSerpent);
                    itemSetBuilder.setupFurRandomizerForMonster(drake);
                    itemSetBuilder.setupFurRandomizerForMonster(lox);
                    hasSpawned = true;
                }
            }
        }
        /// <summary>
        /// The object must carry an ItemDrop; otherwise component is null and the assignment
        /// throws.
        /// </summary>
        public static void addStatusToAttackField(GameObject gameObject, StatusEffect statusEffect)
        {
            ItemDrop component = gameObject.GetComponent<ItemDrop>();
            component.m_itemData.m_shared.m_attackStatusEffect = statusEffect;
        }
    }
}
