// Does the hosts' part of starting NorleLix on the stand-ins in stubs/: the loader wakes the plug-in,
// the game loads its shaders and prefabs, starts a world, spawns creatures, shows a level and a death,
// and the loader unloads the plug-in. Each step prints what the plug-in made of it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using HarmonyLib;
using NorleLix;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Parent of every creature prefab. It is made inactive before the first Creature call, so
    /// components added under it never wake. An instantiated copy does wake, because its own root
    /// stays active and it gets no parent.
    /// </summary>
    private static readonly GameObject Prefabs = new GameObject("GamePrefabs");

    public static void Main()
    {
        // The loader: find the [BepInPlugin] class in NorleLix.dll and wake it on a new GameObject.
        Assembly plugin = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "NorleLix.dll"));
        // First throws if no loaded type carries the attribute, so the run stops before any shader
        // is loaded.
        Type pluginType = plugin.GetTypes().First(t => t.GetCustomAttribute<BepInPlugin>() != null);
        // The game has its shaders loaded before plug-ins start.
        foreach (string shader in new ZallaTro.ShaderReplacment().shaderlist)
            Shader.Load(shader);

        Console.WriteLine("== 1. Load: the loader wakes " + pluginType.FullName);
        GameObject loader = new GameObject("BepInEx_Manager");
        // The loader object is active, so AddComponent runs the plug-in's Awake at once, before
        // the prints below read what it set up.
        loader.AddComponent(pluginType);
        Console.WriteLine("hidden container: " + Launch.PrefabContainer.transform.parent.name + "/" + Launch.PrefabContainer.name + ", active " + Launch.PrefabContainer.activeInHierarchy);
        Console.WriteLine("lox face skin: " + Launch.modResourceLoader.loxFace_Default.name + " with shader " + Launch.modResourceLoader.loxFace_Default.shader.name);
        Console.WriteLine("patched by the plug-in: " + string.Join(", ", Harmony.GetAllPatchedMethods().Select(m => m.DeclaringType.Name + "." + m.Name)));

        Prefabs.SetActive(false);
        GameObject[] kinds =
        {
            Creature("Lox", "Visual/offset/Body", "Visual/offset/Furr1"),
            Creature("Wolf", "Visual/WolfMesh"),
            Creature("Neck", "Visual/Body"),
            Creature("Hare", "Visual/HareMesh"),
            Creature("Hatchling", "Visual/Hatchling_mountain/Hatchling", "Visual/Hatchling_mountain/Hatchling.001"),
            Creature("Serpent", "Visual/SerpentMesh")
        };
        Levelled(kinds[1]);

        Console.WriteLine("== 2. World start: Game.Awake, then ZNetScene.Awake twice");
        new GameObject("_GameMain").AddComponent<Game>();
        // Each call makes a new ZNetScene that wakes once. The FurRandomizer counts printed after
        // the second call show whether that start added anything on top of the first.
        StartScene(kinds);
        Console.WriteLine("material packs: " + ItemSetBuilder.materialPacks.Count);
        StartScene(kinds);
        foreach (GameObject prefab in kinds)
            Console.WriteLine(prefab.name + ": " + prefab.GetComponentsInChildren<FurRandomizer>(true).Length + " FurRandomizer");

        Console.WriteLine("== 3. Spawn: each kind twice, then one brought back from its saved ZDO");
        GameObject last = null;
        foreach (GameObject prefab in kinds)
        {
            for (int i = 0; i < 2; i++)
            {
                // Each copy wakes as it is made, and with ZNetView.m_initZDO null its ZNetView
                // gets a new, empty ZDO.
                last = UnityEngine.Object.Instantiate(prefab);
                Console.WriteLine(Describe(last));
            }
        }
        // The last copy made is the second Serpent. The next ZNetView.Awake, which belongs to the
        // Serpent spawned below, takes this ZDO and clears m_initZDO, so the brought-back copy
        // reads whatever was stored for that Serpent.
        ZNetView.m_initZDO = last.GetComponent<ZNetView>().m_zdo;
        Console.WriteLine("brought back: " + Describe(UnityEngine.Object.Instantiate(kinds.Last())));

        Console.WriteLine("== 4. Level look: a level-3 Wolf");
        GameObject creature = UnityEngine.Object.Instantiate(kinds[1]);
        Console.WriteLine(Describe(creature));
        LevelEffects levelEffects = creature.GetComponentInChildren<LevelEffects>();
        // The stub's method body is empty, so any scale, material value or shown object that
        // changes here is changed by a patch on it.
        levelEffects.SetupLevelVisualization(3);
        Material levelMaterial = levelEffects.m_mainRender.sharedMaterial;
        Console.WriteLine("scale " + levelEffects.transform.localScale.y + ", material " + levelMaterial.name + " _Hue " + levelMaterial.GetFloat("_Hue") + " _Saturation " + levelMaterial.GetFloat("_Saturation") + " _Value " + levelMaterial.GetFloat("_Value"));
        Console.WriteLine("base object shown: " + creature.transform.Find("Visual/Base").gameObject.activeSelf + ", level object shown: " + creature.transform.Find("Visual/Level3").gameObject.activeSelf + ", kept as " + string.Join(", ", LevelEffects.m_materials.Keys));

        Console.WriteLine("== 5. Death: the Wolf dies");
        // OnDeath instantiates the Wolf_ragdoll prefab. The copy's Ragdoll.m_mainModel points at
        // the copy's own renderer, because Instantiate remaps references inside the copied tree.
        foreach (GameObject spawned in creature.GetComponent<Character>().OnDeath())
        {
            Material ragdoll = spawned.GetComponent<Ragdoll>().m_mainModel.sharedMaterial;
            Console.WriteLine(spawned.name + " wears " + ragdoll.name + " _Hue " + ragdoll.GetFloat("_Hue"));
        }

        Console.WriteLine("== 6. Unload: the loader destroys the plug-in");
        // Destroy calls OnDestroy on the loader's woken components, the plug-in among them. The
        // line below then counts the patches still owned by Launch.PluginGUID.
        UnityEngine.Object.Destroy(loader);
        Console.WriteLine("patches left: " + Harmony.GetAllPatchedMethods().Count(m => Harmony.GetPatchInfo(m).Owners.Contains(Launch.PluginGUID)));
    }

    private static GameObject Creature(string name, params string[] meshPaths)
    {
        GameObject creature = Child(Prefabs, name);
        creature.AddComponent<ZNetView>();
        creature.AddComponent<Humanoid>();
        creature.AddComponent<MonsterAI>();
        foreach (string path in meshPaths)
        {
            // Walks the path a part at a time, reusing a child that exists and making one that
            // does not. For Lox, "Visual/offset/Furr1" reuses the Visual and offset made for
            // "Visual/offset/Body".
            GameObject mesh = path.Split('/').Aggregate(creature, (parent, part) => parent.transform.Find(part)?.gameObject ?? Child(parent, part));
            mesh.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { Original(name), Original(name + "_eyes") };
        }
        return creature;
    }

    // Two level setups and a ragdoll death effect.
    private static void Levelled(GameObject creature)
    {
        GameObject visual = creature.transform.Find("Visual").gameObject;
        LevelEffects levelEffects = visual.AddComponent<LevelEffects>();
        // includeInactive must be true: the prefab sits under the inactive Prefabs, and without it
        // the search finds nothing and m_mainRender stays null.
        levelEffects.m_mainRender = visual.GetComponentInChildren<SkinnedMeshRenderer>(true);
        levelEffects.m_character = creature.GetComponent<Humanoid>();
        levelEffects.m_baseEnableObject = Child(visual, "Base");
        for (int level = 2; level <= 3; level++)
        {
            GameObject enable = Child(visual, "Level" + level);
            enable.SetActive(false);
            // Level 2 gives scale 1.2 and hue 0.2, and level 3 gives scale 1.3 and hue 0.3. Both
            // use saturation 0.5 and value -0.1, and each enable object starts hidden.
            levelEffects.m_levelSetups.Add(new LevelEffects.LevelSetup { m_scale = 1f + level / 10f, m_hue = level / 10f, m_saturation = 0.5f, m_value = -0.1f, m_enableObject = enable });
        }
        GameObject ragdoll = Creature(creature.name + "_ragdoll", "Mesh");
        ragdoll.AddComponent<Ragdoll>().m_mainModel = ragdoll.GetComponentInChildren<SkinnedMeshRenderer>(true);
        // Replaces the death effects with this single entry; m_enabled defaults to true, so
        // Character.OnDeath spawns it.
        creature.GetComponent<Humanoid>().m_deathEffects.m_effectPrefabs = new[] { new EffectList.EffectData { m_prefab = ragdoll } };
    }

    private static void StartScene(GameObject[] prefabs)
    {
        GameObject scene = new GameObject("_ZNetScene");
        // Inactive while m_prefabs is filled, so ZNetScene.Awake, and any patch on it, runs only
        // at SetActive(true) and sees the whole list.
        scene.SetActive(false);
        scene.AddComponent<ZNetScene>().m_prefabs.AddRange(prefabs);
        scene.SetActive(true);
    }

    private static string Describe(GameObject creature)
    {
        ZDO zdo = creature.GetComponent<ZNetView>().m_zdo;
        var skins = creature.GetComponentsInChildren<SkinnedMeshRenderer>().Select(r => r.name + "=" + string.Join("+", r.sharedMaterials.Select(m => m.name.Replace("Assets/NorleLix/", ""))));
        int set = zdo.GetInt("furRandomizerSet", -1);
        return creature.name + " skin " + set + " " + creature.GetComponent<FurRandomizer>().m_materials[set].skin + ": " + string.Join(" ", skins);
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    /// <summary>
    /// Shader.Find sees only the shaders loaded at the start of Main, so these materials get a null
    /// shader unless "Custom/Creature" was in that list.
    /// </summary>
    private static Material Original(string name) => new Material(Shader.Find("Custom/Creature")) { name = name + "_original" };
}
