// The plug-in as its hosts start it, with the patches that Launch.Awake applies.
using System;
using System.Collections.Generic;
using System.Linq;
using HarmonyLib;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace NorleLix.Tests;

/// <summary>
/// Runs the plug-in as its hosts would: the constructor wakes a fresh Launch loader, and Dispose
/// destroys it. Each test builds game prefabs through Host, starts a world with Game and ZNetScene,
/// spawns copies with Object.Instantiate, and then checks what the patched methods did to
/// materials, ZDO fields, level setups and death effects. ItemSetBuilder.materialPacks and the
/// Harmony patches are shared by the whole process, so the tests depend on serial runs and on the
/// constructor emptying the packs.
/// </summary>
public class PluginTests : IDisposable
{
    /// <summary>
    /// The GameObject that holds Launch; Unload_RemovesThePatches expects that destroying it
    /// removes every patch.
    /// </summary>
    private readonly GameObject loader;

    public PluginTests()
    {
        // The static pack list survives between tests, so it is emptied before loading; otherwise
        // the count of 32 in the world-start test would include packs from earlier tests.
        ItemSetBuilder.materialPacks.Clear();
        loader = Host.LoadPlugin();
    }

    public void Dispose() => Object.Destroy(loader);

    [Fact]
    public void Load_MakesTheHiddenContainer_LoadsTheSkinsWithTheGamesShader_AndPatches()
    {
        // The container sits under a root object and is inactive, so whatever is cloned into it
        // stays out of the active scene.
        Assert.Equal("_ValheimReforgedRoot", Launch.PrefabContainer.transform.parent.name);
        Assert.Equal("Prefabs", Launch.PrefabContainer.name);
        Assert.False(Launch.PrefabContainer.activeInHierarchy);
        // Reflection collects every public Material field of the loader, so a skin added as a new
        // field is counted and shader-checked here without any change to this test.
        Material[] skins = typeof(ModResourceLoader).GetFields().Where(f => f.FieldType == typeof(Material))
            .Select(f => (Material)f.GetValue(Launch.modResourceLoader)).ToArray();
        Assert.Equal(44, skins.Select(m => m.name).Distinct().Count());
        // The same shader instance that Shader.Find returns is expected, not one with a matching
        // name.
        Assert.All(skins, m => Assert.Same(Shader.Find("Custom/Creature"), m.shader));
        Assert.Equal("Assets/NorleLix/Lox/Blonde/lox_fur1.mat", Launch.modResourceLoader.loxFur_Blond.name);
        // Checks by owner ID that ZNetScene.Awake is patched; the world-start tests depend on this
        // hook.
        Assert.Contains(Launch.PluginGUID, Harmony.GetPatchInfo(AccessTools.Method(typeof(ZNetScene), "Awake")).Owners);
    }

    [Fact]
    public void Load_MapsBundleShaderNamesToTheGames_AndLogsAShaderTheGameLacks()
    {
        var replacement = new ZallaTro.ShaderReplacment();
        Material unlit = replacement.setProperValue(Host.Material("unlit"), "Brivovel/Standard Unlit");
        Material bumped = replacement.setProperValue(Host.Material("bumped"), "Brivovel/ Tess Bumped");
        Material missing = Host.Material("missing");
        // For a shader the game lacks, the call is expected to log the name and leave the shader
        // that Host.Material set, Custom/Creature.
        string log = Host.Logged(() => replacement.setProperValue(missing, Host.MissingShader));
        Assert.Equal("Particles/Standard Unlit2", unlit.shader.name);
        Assert.Equal("Lux Lit Particles/ Tess Bumped", bumped.shader.name);
        Assert.Contains("Shader not found " + Host.MissingShader, log);
        Assert.Equal("Custom/Creature", missing.shader.name);
    }

    [Fact]
    public void WorldStart_BuildsThePacks_AndGivesTheSixKindsAFurRandomizer_OncePerGame()
    {
        GameObject[] creatures = Host.CreaturesOfAllKinds();
        GameObject boar = Host.Creature("Boar", "Visual/BoarMesh");
        GameObject[] prefabs = creatures.Append(boar).ToArray();
        // StartWorld runs Game.Awake and ZNetScene.Awake; the StartScene after it runs
        // ZNetScene.Awake again without a new Game, and the single-randomizer check shows that
        // this adds nothing.
        Host.StartWorld(prefabs);
        Host.StartScene(prefabs);
        // Pack counts in the order of Host.Kinds, 6+5+5+5+5+6 = 32.
        Assert.Equal(new[] { 6, 5, 5, 5, 5, 6 }, Host.Kinds.Select(kind => ItemSetBuilder.materialPacks.Count(p => p.animal == kind)));
        Assert.Equal(6, ItemSetBuilder.materialPacks.Where(p => p.animal == "Serpent").Select(p => p.skin).Distinct().Count());
        Assert.All(creatures, c => Assert.Single(c.GetComponentsInChildren<FurRandomizer>(true)));
        // Boar is not one of the six kinds, so it gets no randomizer even though it has a mesh.
        Assert.Empty(boar.GetComponentsInChildren<FurRandomizer>(true));

        // A second game start keeps the total at the 32 counted above and adds no second
        // randomizer, so packs are not built again.
        Host.StartWorld(prefabs);
        Assert.Equal(32, ItemSetBuilder.materialPacks.Count);
        Assert.All(creatures, c => Assert.Single(c.GetComponentsInChildren<FurRandomizer>(true)));
    }

    [Fact]
    public void Spawn_WearsAPackOfItsKind_StoredInItsZdo_AndKeepsItWhenBroughtBack()
    {
        GameObject[] creatures = Host.CreaturesOfAllKinds();
        Host.StartWorld(creatures);
        foreach (GameObject prefab in creatures)
        {
            GameObject creature = Object.Instantiate(prefab);
            MaterialPack pack = WornPack(creature);
            // The flag marks the creature as randomized, and WornPack reads the chosen pack index
            // from furRandomizerSet.
            Assert.True(creature.GetComponent<ZNetView>().m_zdo.GetBool("furRandomizerSetActive"));
            Assert.Equal(prefab.name, pack.animal);
            Assert.Equal(pack.body.name, creature.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);
        }

        GameObject lox = Object.Instantiate(creatures[0]);
        MaterialPack loxPack = WornPack(lox);
        // Lox has two meshes: Body gets body then face, and Furr1 gets body2.
        Assert.EndsWith("lox_fur1.mat", loxPack.body2.name);
        Assert.Equal(new[] { loxPack.body.name, loxPack.face.name }, lox.transform.Find("Visual/offset/Body").GetComponent<SkinnedMeshRenderer>().sharedMaterials.Select(m => m.name));
        Assert.Equal(loxPack.body2.name, lox.transform.Find("Visual/offset/Furr1").GetComponent<SkinnedMeshRenderer>().sharedMaterial.name);

        ZDO saved = lox.GetComponent<ZNetView>().m_zdo;
        // Adding one modulo 6 picks a pack other than the rolled one while staying in Lox's six,
        // for example a stored 5 becomes 0.
        int savedSet = (saved.GetInt("furRandomizerSet") + 1) % 6;
        saved.Set("furRandomizerSet", savedSet);
        // Setting m_initZDO makes the next Instantiate reuse this ZDO as if the creature were
        // loaded, so it must wear pack savedSet and not roll again.
        ZNetView.m_initZDO = saved;
        GameObject back = Object.Instantiate(creatures[0]);
        Assert.Equal(back.GetComponent<FurRandomizer>().m_materials[savedSet].body.name, back.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);
    }

    [Fact]
    public void Spawn_OfAnotherKindOrWithoutRenderers_IsLeftAlone()
    {
        // A Wolf with no mesh paths: it belongs to a randomized kind but has no
        // SkinnedMeshRenderer.
        GameObject bareWolf = Host.Creature("Wolf");
        Host.StartWorld(Host.CreaturesOfAllKinds().Prepend(bareWolf).ToArray());
        GameObject boar = Host.Creature("Boar", "Visual/BoarMesh");
        // The randomizer is added by hand to a kind the plug-in does not handle; on spawn it must
        // log and keep its own material, named Boar.
        boar.AddComponent<FurRandomizer>();
        GameObject boarCopy = null;
        GameObject wolfCopy = null;
        string log = Host.Logged(() =>
        {
            boarCopy = Object.Instantiate(boar);
            wolfCopy = Object.Instantiate(bareWolf);
        });
        // Assert.Contains matches the text exactly, including the two spaces.
        Assert.Contains("I should not  be randomized: Boar(Clone)", log);
        Assert.Equal("Boar", boarCopy.GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);
        Assert.Contains("Couldnt find renderers!", log);
        // A creature without renderers does not get the flag set in its ZDO.
        Assert.False(wolfCopy.GetComponent<ZNetView>().m_zdo.GetBool("furRandomizerSetActive"));
    }

    [Fact]
    public void LevelLook_TakesTheSetupsScaleColoursAndObject_FromLevelTwo()
    {
        GameObject creature = Object.Instantiate(Levelled());
        LevelEffects effects = creature.GetComponentInChildren<LevelEffects>();
        Material before = effects.m_mainRender.sharedMaterial;
        // Level 3 uses the second setup: scale 1 + 3/10 = 1.3, hue 0.3, saturation 0.5, value
        // -0.1, and emission is on because level == 3.
        effects.SetupLevelVisualization(3);
        Material after = effects.m_mainRender.sharedMaterial;
        // A new material instance replaces the shared one and keeps its name.
        Assert.NotSame(before, after);
        Assert.Equal(before.name, after.name);
        Assert.Equal(1.3f, effects.transform.localScale.y);
        Assert.Equal(new[] { 0.3f, 0.5f, -0.1f }, new[] { after.GetFloat("_Hue"), after.GetFloat("_Saturation"), after.GetFloat("_Value") });
        Assert.Equal(0.2f, after.GetColor("_EmissionColor").g);
        Assert.False(creature.transform.Find("Visual/Base").gameObject.activeSelf);
        Assert.False(creature.transform.Find("Visual/Level2").gameObject.activeSelf);
        Assert.True(creature.transform.Find("Visual/Level3").gameObject.activeSelf);
        // The level material is cached in a static dictionary, here under the key Wolf3.
        Assert.Same(after, LevelEffects.m_materials["Wolf3"]);
    }

    [Fact]
    public void LevelLook_OfLevelOneOrPastTheSetups_ChangesNothing()
    {
        GameObject prefab = Levelled();
        // Setups start at level 2, so level 1 has none, and level 4 would need a third setup; both
        // must leave material, scale and base object unchanged.
        foreach (int level in new[] { 1, 4 })
        {
            GameObject creature = Object.Instantiate(prefab);
            LevelEffects effects = creature.GetComponentInChildren<LevelEffects>();
            Material before = effects.m_mainRender.sharedMaterial;
            effects.SetupLevelVisualization(level);
            Assert.Same(before, effects.m_mainRender.sharedMaterial);
            Assert.Equal(1f, effects.transform.localScale.y);
            Assert.True(creature.transform.Find("Visual/Base").gameObject.activeSelf);
        }
    }

    [Fact]
    public void Death_GivesTheRagdollTheCreaturesLevelMaterials()
    {
        GameObject creature = Object.Instantiate(Levelled());
        LevelEffects effects = creature.GetComponentInChildren<LevelEffects>();
        effects.SetupLevelVisualization(2);
        // OnDeath returns the spawned effects in the order of m_deathEffects: ragdoll first, then
        // the other effect.
        List<GameObject> spawned = creature.GetComponent<Character>().OnDeath();
        Assert.Equal(effects.m_mainRender.sharedMaterials, spawned[0].GetComponent<Ragdoll>().m_mainModel.sharedMaterials);
        Assert.Equal("Wolf_vfx_death", spawned[1].GetComponentInChildren<SkinnedMeshRenderer>().sharedMaterial.name);
    }

    [Fact]
    public void Unload_RemovesThePatches()
    {
        Object.Destroy(loader);
        // Every patched method is scanned, so no patch of this plug-in may remain anywhere, not
        // only on ZNetScene.Awake.
        Assert.DoesNotContain(Harmony.GetAllPatchedMethods(), m => Harmony.GetPatchInfo(m).Owners.Contains(Launch.PluginGUID));
        GameObject wolf = Host.Creature("Wolf", "Visual/WolfMesh");
        Host.StartWorld(wolf);
        Assert.Empty(wolf.GetComponentsInChildren<FurRandomizer>(true));
    }

    /// <summary>
    /// The default of -1 is not a valid index, so a creature that was never randomized makes this
    /// lookup fail.
    /// </summary>
    private static MaterialPack WornPack(GameObject creature) =>
        creature.GetComponent<FurRandomizer>().m_materials[creature.GetComponent<ZNetView>().m_zdo.GetInt("furRandomizerSet", -1)];

    // A Wolf with two level setups, a ragdoll and another death effect.
    private static GameObject Levelled()
    {
        GameObject wolf = Host.Creature("Wolf", "Visual/WolfMesh");
        GameObject visual = wolf.transform.Find("Visual").gameObject;
        LevelEffects effects = visual.AddComponent<LevelEffects>();
        // true includes inactive objects, which is needed because the prefab sits under Host's
        // inactive container.
        effects.m_mainRender = visual.GetComponentInChildren<SkinnedMeshRenderer>(true);
        effects.m_character = wolf.GetComponent<Humanoid>();
        effects.m_baseEnableObject = Host.Child(visual, "Base");
        for (int level = 2; level <= 3; level++)
        {
            GameObject enable = Host.Child(visual, "Level" + level);
            // Only Base starts active, so the level tests can see which object each level turns
            // on.
            enable.SetActive(false);
            effects.m_levelSetups.Add(new LevelEffects.LevelSetup
            {
                m_scale = 1f + level / 10f, m_hue = level / 10f, m_saturation = 0.5f, m_value = -0.1f,
                m_setEmissiveColor = level == 3, m_emissiveColor = new Color(0f, 0.2f, 0f, 1f), m_enableObject = enable
            });
        }
        // Each death effect gets one mesh whose material is named after its prefab, which lets the
        // death test tell the ragdoll's material from the other effect's.
        GameObject ragdoll = Host.Creature("Wolf_ragdoll", "Mesh");
        ragdoll.AddComponent<Ragdoll>().m_mainModel = ragdoll.GetComponentInChildren<SkinnedMeshRenderer>(true);
        GameObject vfx = Host.Creature("Wolf_vfx_death", "Mesh");
        wolf.GetComponent<Humanoid>().m_deathEffects.m_effectPrefabs = new[]
        {
            new EffectList.EffectData { m_prefab = ragdoll },
            new EffectList.EffectData { m_prefab = vfx }
        };
        return wolf;
    }
}
