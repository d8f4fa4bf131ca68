// The public calls that other code makes, on the stand-in game.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

namespace NorleLix.Tests;

/// <summary>
/// Calls the plug-in's public helpers one at a time, mostly without the loader: cloning into the
/// hidden container, adding to ObjectDB, item damage edits, monster level setups and faction
/// resistances, build-piece targeting, effect swapping, status-effect setup and shader swapping.
/// Each test builds bare game objects with the private helpers at the end, makes one call, and then
/// checks the fields that call wrote and the text captured by Host.Logged. The helpers give each
/// object only the components the call reads, such as ItemDrop for items and WearNTear with a
/// material type for pieces.
/// </summary>
public class PublicCallsTests
{
    [Fact]
    public void CloneMe_CopiesUnderTheHiddenContainer_AndAddStatusToAttackField_SetsTheAttackEffect()
    {
        // cloneMe places its copy under Launch.PrefabContainer, so the loader is woken first.
        GameObject loader = Host.LoadPlugin();
        GameObject sword = Item("SwordIron");
        GameObject clone = Launch.cloneMe(sword, "SwordNorle");
        Object.Destroy(loader);
        var bleed = ScriptableObject.CreateInstance<SE_bleed>();
        Launch.addStatusToAttackField(clone, bleed);
        Assert.Equal("SwordNorle", clone.name);
        Assert.Same(Launch.PrefabContainer.transform, clone.transform.parent);
        Assert.Same(bleed, clone.GetComponent<ItemDrop>().m_itemData.m_shared.m_attackStatusEffect);
        // Only the clone's item data gets the status; the source sword's stays null, so the two do
        // not share that data.
        Assert.Null(sword.GetComponent<ItemDrop>().m_itemData.m_shared.m_attackStatusEffect);
    }

    [Fact]
    public void DatabaseAdd_AddsEachOnce_AndFindsIt()
    {
        // The database starts with Amber and its recipe, so the counts of 2 below mean exactly one
        // sword and one recipe were added.
        ObjectDB db = ObjectDb(Item("Amber"));
        GameObject sword = Item("SwordNorle");
        Recipe recipe = RecipeFor(sword);
        var effect = ScriptableObject.CreateInstance<SE_bleed>();
        var add = new DatabaseAddMethods();
        // Each list is added twice; the second pass must find the entries already present and skip
        // them.
        for (int i = 0; i < 2; i++)
        {
            add.AddItems(new List<GameObject> { sword });
            add.AddRecipes(new List<Recipe> { recipe });
            add.AddStatuseffects(new List<StatusEffect> { effect });
        }
        Assert.Same(sword, db.GetItemPrefab("SwordNorle"));
        Assert.Equal(2, db.m_items.Count);
        // GetRecipe matches on the sword's item data, which RecipeFor linked through its ItemDrop.
        Assert.Same(recipe, db.GetRecipe(sword.GetComponent<ItemDrop>().m_itemData));
        Assert.Equal(2, db.m_recipes.Count);
        // The status list starts empty, so a single entry proves one add across the two passes.
        Assert.Same(effect, Assert.Single(db.m_StatusEffects));
    }

    [Fact]
    public void DatabaseAdd_AddsNothingBeforeObjectDbIsReady_AndLogsWhatItCannotAdd()
    {
        var add = new DatabaseAddMethods();
        // With no ObjectDB instance, the first AddItems must return without adding or throwing.
        ObjectDB.instance = null;
        add.AddItems(new List<GameObject> { Item("SwordNorle") });
        ObjectDB notReady = ObjectDb(Item("Resin"));
        add.AddItems(new List<GameObject> { Item("SwordNorle") });
        add.AddStatuseffects(new List<StatusEffect> { ScriptableObject.CreateInstance<SE_bleed>() });
        // The adds are expected to leave this database as ObjectDb built it: one item and no
        // status effects.
        Assert.Single(notReady.m_items);
        Assert.Empty(notReady.m_StatusEffects);

        ObjectDB db = ObjectDb(Item("Amber"));
        string log = Host.Logged(() =>
        {
            // A GameObject without ItemDrop cannot be added; it is logged by name and skipped.
            add.AddItems(new List<GameObject> { new GameObject("Stone") });
            // Null entries are logged rather than thrown on.
            add.AddRecipes(new List<Recipe> { null });
            add.AddStatuseffects(new List<StatusEffect> { null });
        });
        Assert.Contains("Stone - ItemDrop not found on prefab", log);
        Assert.Contains("Recipe not found", log);
        Assert.Contains("Status not found", log);
        Assert.Single(db.m_items);
    }

    [Fact]
    public void ItemEdits_SetsSpiritDamage_RaisesBluntForMaceAndImp_AndSkipsAMissingName()
    {
        // Expected spirit damage for each attack name; every item in the list must end with
        // exactly its value.
        var spirit = new Dictionary<string, float>
        {
            ["draugr_sword"] = 25, ["draugr_bow"] = 15, ["draugr_axe"] = 15, ["skeleton_bow"] = 10, ["skeleton_sword"] = 10,
            ["skeleton_mace"] = 20, ["skeleton_bow2"] = 20, ["skeleton_sword2"] = 20, ["imp_fireball_attack"] = 10,
            ["gd_king_shoot"] = 20, ["Greydwarf_shaman_attack"] = 20, ["GoblinKing_Beam"] = 20, ["GoblinShaman_attack_fireball"] = 20
        };
        List<GameObject> items = spirit.Keys.Select(Item).ToList();
        // Blunt is set to 5 first so the change shows: the mace is raised to 25 and the imp
        // fireball to 15, while draugr_sword keeps 5.
        items.ForEach(x => x.GetComponent<ItemDrop>().m_itemData.m_shared.m_damages.m_blunt = 5);
        string log = Host.Logged(() => new ItemEdits().editItems(items));
        Assert.All(items, x => Assert.Equal(spirit[x.name], Damages(x).m_spirit));
        Assert.Equal(new[] { 25f, 15f, 5f }, new[] { "skeleton_mace", "imp_fireball_attack", "draugr_sword" }.Select(n => Damages(items.Find(x => x.name == n)).m_blunt));
        // Ghost_attack is not among the items, so editItems logs it with both messages and goes on
        // with the rest.
        Assert.Contains("Item Not Found: Ghost_attack", log);
        Assert.Contains("Could not find: Ghost_attack", log);
    }

    [Fact]
    public void MonsterManager_FillsSixLevelSetups_OnTheVisualOrTheExceptionsMesh()
    {
        GameObject troll = Monster("Troll", "Visual/TrollMesh");
        GameObject lox = Monster("Lox", "Visual/offset/Body", "Visual/offset/Furr1");
        // Troll and TheHive each have a single mesh, Lox has two under offset, and the Deer below
        // comes with its own LevelEffects.
        GameObject hive = Monster("TheHive", "Visual/HiveMesh");
        GameObject deer = Monster("Deer", "Visual/DeerMesh");
        GameObject visual = deer.transform.Find("Visual").gameObject;
        // Antler1 is a child of Visual but is not used by any of the deer's own setups.
        GameObject antler = Host.Child(visual, "Antler1");
        LevelEffects deerEffects = visual.AddComponent<LevelEffects>();
        deerEffects.m_character = deer.GetComponent<Humanoid>();
        deerEffects.m_levelSetups.Add(new LevelEffects.LevelSetup { m_enableObject = Host.Child(visual, "Antler2") });
        deerEffects.m_levelSetups.Add(new LevelEffects.LevelSetup { m_enableObject = Host.Child(visual, "Antler3") });
        var manager = new MonsterManager();
        // The Rock has no Humanoid or mesh, and the call must pass over it without failing.
        manager.setupMonsterList(new List<GameObject> { deer, troll, lox, hive, new GameObject("Rock") });
        manager.changeMonsterResistance();

        // Troll had no LevelEffects, so one is expected on Visual, pointing to its skinned mesh
        // and its Humanoid.
        LevelEffects trollEffects = troll.transform.Find("Visual").GetComponent<LevelEffects>();
        Assert.Same(troll.transform.Find("Visual/TrollMesh").GetComponent<SkinnedMeshRenderer>(), trollEffects.m_mainRender);
        Assert.Same(troll.GetComponent<Humanoid>(), trollEffects.m_character);
        // Scale rises by 0.05 per setup, from 1.05 to 1.3; FloatComparer allows for computed
        // floats that differ slightly from these literals.
        Assert.Equal(new[] { 1.05f, 1.1f, 1.15f, 1.2f, 1.25f, 1.3f }, trollEffects.m_levelSetups.Select(x => x.m_scale), new FloatComparer());
        Assert.Equal(0.05f, trollEffects.m_levelSetups[0].m_hue, 4);
        Assert.All(trollEffects.m_levelSetups, x => Assert.Null(x.m_enableObject));
        // For Lox the main renderer is the Body mesh, not Furr1.
        Assert.Same(lox.transform.Find("Visual/offset/Body").GetComponent<SkinnedMeshRenderer>(), lox.transform.Find("Visual").GetComponent<LevelEffects>().m_mainRender);
        // TheHive is expected to get no LevelEffects at all.
        Assert.Null(hive.GetComponentInChildren<LevelEffects>());
        Assert.Equal(6, deerEffects.m_levelSetups.Count);
        // The deer's two setups are extended to six, and every one of them, its own two included,
        // ends up enabling Antler1.
        Assert.All(deerEffects.m_levelSetups, x => Assert.Same(antler, x.m_enableObject));

        // With three setups, the three added ones show the base antler, then level 2's, then level 3's.
        GameObject deer3 = Monster("Deer", "Visual/DeerMesh");
        GameObject visual3 = deer3.transform.Find("Visual").gameObject;
        GameObject antler1 = Host.Child(visual3, "Antler1");
        LevelEffects threeSetups = visual3.AddComponent<LevelEffects>();
        threeSetups.m_character = deer3.GetComponent<Humanoid>();
        GameObject[] antlers = { Host.Child(visual3, "Antler2"), Host.Child(visual3, "Antler3"), Host.Child(visual3, "Antler4") };
        threeSetups.m_levelSetups.AddRange(antlers.Select(x => new LevelEffects.LevelSetup { m_enableObject = x }));
        manager.setupMonsterList(new List<GameObject> { deer3 });
        manager.changeMonsterResistance();
        // Skip(3) passes over the deer's own three setups and checks only the three that were
        // added.
        Assert.Equal(new[] { antler1, antlers[0], antlers[1] }, threeSetups.m_levelSetups.Skip(3).Select(x => x.m_enableObject));
    }

    [Fact]
    public void MonsterManager_SetsSpiritByFaction_AndLogsWithoutAList()
    {
        // Expected spirit modifier for each faction.
        var expected = new Dictionary<Character.Faction, HitData.DamageModifier>
        {
            [Character.Faction.AnimalsVeg] = HitData.DamageModifier.Normal,
            [Character.Faction.ForestMonsters] = HitData.DamageModifier.Resistant,
            [Character.Faction.SeaMonsters] = HitData.DamageModifier.VeryResistant,
            [Character.Faction.Undead] = HitData.DamageModifier.VeryWeak,
            [Character.Faction.Demon] = HitData.DamageModifier.Weak,
            [Character.Faction.PlainsMonsters] = HitData.DamageModifier.Normal,
            [Character.Faction.MountainMonsters] = HitData.DamageModifier.VeryResistant
        };
        List<Humanoid> monsters = expected.Select(pair =>
        {
            Humanoid monster = Monster("Monster" + pair.Key, "Visual/Mesh").GetComponent<Humanoid>();
            monster.m_faction = pair.Key;
            // Each monster starts with a spirit modifier other than its expected one, Weak where
            // Normal is expected and Normal otherwise, so a faction the call skipped would fail.
            monster.m_damageModifiers.m_spirit = pair.Value == HitData.DamageModifier.Normal ? HitData.DamageModifier.Weak : HitData.DamageModifier.Normal;
            return monster;
        }).ToList();
        var manager = new MonsterManager();
        manager.setupMonsterList(monsters.Select(x => x.gameObject).ToList());
        manager.changeMonsterResistance();
        Assert.All(monsters, x => Assert.Equal(expected[x.m_faction], x.m_damageModifiers.m_spirit));

        string log = Host.Logged(() =>
        {
            var noList = new MonsterManager();
            noList.setupMonsterList(null);
            // A null list gets one message from setupMonsterList and another from
            // changeMonsterResistance, and neither call throws.
            noList.changeMonsterResistance();
        });
        Assert.Contains("I DID NOT FOUND PREFAB LIST!", log);
        Assert.Contains("I DID NOT FOUND ANY MONSTERS!", log);
    }

    [Fact]
    public void PieceTargeting_MakesDoorsAndStationsTargets_AndSetsModifiersByMaterial()
    {
        GameObject door = Piece("wood_door", WearNTear.MaterialType.Wood).gameObject;
        door.AddComponent<Door>();
        GameObject forge = Piece("forge", WearNTear.MaterialType.Stone).gameObject;
        forge.AddComponent<CraftingStation>();
        GameObject anvil = Piece("forge_ext1", WearNTear.MaterialType.Iron).gameObject;
        anvil.AddComponent<StationExtension>();
        GameObject chest = Piece("piece_chest", WearNTear.MaterialType.HardWood).gameObject;
        chest.AddComponent<Container>();
        // The gate has a Piece and a Door but no WearNTear.
        GameObject gate = new GameObject("gate");
        gate.AddComponent<Piece>();
        gate.AddComponent<Door>();
        new BuildPieceTargeting().changePieceTargeting(new List<GameObject> { door, forge, anvil, chest, gate });

        // Doors, crafting stations and station extensions become primary targets; the chest does
        // not, and neither does the gate without WearNTear.
        Assert.Equal(new[] { true, true, true, false, false }, new[] { door, forge, anvil, chest, gate }.Select(x => x.GetComponent<Piece>().m_primaryTarget));
        var veryWeak = HitData.DamageModifier.VeryWeak;
        var weak = HitData.DamageModifier.Weak;
        var normal = HitData.DamageModifier.Normal;
        var resistant = HitData.DamageModifier.Resistant;
        var veryResistant = HitData.DamageModifier.VeryResistant;
        // Each triple is chop, pickaxe, fire, as read by Modifiers.
        Assert.Equal(new[] { veryWeak, normal, veryWeak }, Modifiers(door));
        Assert.Equal(new[] { resistant, veryWeak, veryResistant }, Modifiers(forge));
        Assert.Equal(new[] { veryResistant, weak, normal }, Modifiers(anvil));
        Assert.Equal(new[] { weak, resistant, weak }, Modifiers(chest));
    }

    [Fact]
    public void FxReplacment_ReplacesEachEffectThatHasANamesake_AndLeavesTheOthers()
    {
        GameObject hit = new GameObject("vfx_hit");
        GameObject step = new GameObject("sfx_step");
        var fx = new FxReplacment();
        // Matching is by name, so any effect prefab named vfx_hit or sfx_step is to be swapped for
        // these objects.
        fx.setInstance(new List<GameObject> { hit, step });

        GameObject arrow = new GameObject("arrow");
        EffectList.EffectData[] arrowHit = Effects(arrow.AddComponent<Projectile>().m_hitEffects);
        GameObject bush = new GameObject("RaspberryBush");
        EffectList.EffectData[] pick = Effects(bush.AddComponent<Pickable>().m_pickEffector);
        GameObject troll = new GameObject("Troll");
        EffectList.EffectData[] trollHit = Effects(troll.AddComponent<Humanoid>().m_hitEffects);
        // Footstep effects hold plain GameObjects rather than EffectData, so they are matched
        // directly.
        var footStep = new FootStep.StepEffect { m_effectPrefabs = new[] { new GameObject("sfx_step"), new GameObject("sfx_other") } };
        troll.AddComponent<FootStep>().m_effects.Add(footStep);
        GameObject sword = Item("SwordIron");
        EffectList.EffectData[] block = Effects(sword.GetComponent<ItemDrop>().m_itemData.m_shared.m_blockEffect);
        GameObject wall = Piece("wood_wall", WearNTear.MaterialType.Wood).gameObject;
        EffectList.EffectData[] wallHit = Effects(wall.GetComponent<WearNTear>().m_hitEffect);

        // Each Replace call covers one kind of holder: projectile hits, pick effects, monster hits
        // and footsteps, item block effects, and piece hit effects.
        fx.ReplaceOnObject(arrow);
        fx.ReplaceOnVegetation(bush);
        fx.ReplaceOnMonster(troll);
        fx.ReplaceOnItem(sword);
        fx.ReplaceFxOnPiece(wall);

        Assert.All(new[] { arrowHit, pick, trollHit, block, wallHit }, effects =>
        {
            // The first entry must hold the very replacement object, not a copy; the second has no
            // namesake and stays unchanged.
            Assert.Same(hit, effects[0].m_prefab);
            Assert.NotSame(hit, effects[1].m_prefab);
        });
        Assert.Same(step, footStep.m_effectPrefabs[0]);
        Assert.Equal("sfx_other", footStep.m_effectPrefabs[1].name);
    }

    [Fact]
    public void StatusEffectBuilder_ConfiguresAndCollectsEffects_AndClonesAShield()
    {
        var builder = new StatusEffectBuilder();
        var icon = new Sprite();
        var shield = ScriptableObject.CreateInstance<SE_LevelShield>();
        var bleed = ScriptableObject.CreateInstance<SE_bleed>();
        var pierced = ScriptableObject.CreateInstance<SE_pierced>();
        var crushed = ScriptableObject.CreateInstance<SE_crushed>();
        var bandages = ScriptableObject.CreateInstance<SE_Bandages>();
        builder.setShieldStatus(shield, icon);
        builder.setBleedingStatus(bleed, icon);
        builder.setPiercedStatus(pierced, icon);
        builder.setCrushedStatus(crushed, icon);
        // Each set call configures its effect and appends it to statusEffects, so the list follows
        // the call order.
        builder.setBadgaesStatus(bandages, icon);
        Assert.Equal(new StatusEffect[] { shield, bleed, pierced, crushed, bandages }, builder.statusEffects);
        Assert.All(builder.statusEffects, x => Assert.Same(icon, x.m_icon));
        // m_ttl per effect in call order; the bandages' 120 equals the heal duration checked
        // below.
        Assert.Equal(new[] { 40f, 60f, 60f, 60f, 120f }, builder.statusEffects.Select(x => x.m_ttl));
        Assert.Equal("Shield_MonsterRandomizer", shield.m_name);
        Assert.Equal("Bandages", bandages.name);
        Assert.Equal(120f, bandages.m_healthOverTimeDuration);

        // The clone keeps the runtime type SE_LevelShield and gets its own absorb amount and asset
        // name, while the source keeps its m_name.
        var clone = (SE_Shield)builder.cloneShield(shield, 50, "Shield_Big");
        Assert.IsType<SE_LevelShield>(clone);
        Assert.NotSame(shield, clone);
        Assert.Equal(50f, clone.m_absorbDamage);
        Assert.Equal("Shield_Big", clone.name);
        Assert.Equal("Shield_MonsterRandomizer", shield.m_name);
    }

    [Fact]
    public void StatusEffectBuilder_GivesTheShieldItsVisuals_LeavingOutMissingOnes_AndLogsANullEffect()
    {
        var shield = ScriptableObject.CreateInstance<SE_LevelShield>();
        // A null icon is accepted.
        new StatusEffectBuilder().setShieldStatus(shield, null);
        var prefabs = new List<GameObject> { new GameObject("fx_GoblinShieldBreak"), new GameObject("vfx_GoblinShield") };
        // Visuals are picked from the list by name; with no prefab for hits in the list, the hit
        // effects stay empty instead of holding a null.
        StatusEffectBuilder.setupVisualsForStatus(shield, prefabs);
        Assert.Same(prefabs[0], Assert.Single(shield.m_breakEffects.m_effectPrefabs).m_prefab);
        Assert.Empty(shield.m_hitEffects.m_effectPrefabs);
        Assert.Same(prefabs[1], Assert.Single(shield.m_startEffects.m_effectPrefabs).m_prefab);
        // A null status is logged rather than thrown on.
        Assert.Contains("Status Effect is null!", Host.Logged(() => StatusEffectBuilder.setupVisualsForStatus(null, prefabs)));
    }

    [Fact]
    public void ShaderReplacment_FindsTheGamesShaders_AndSwapsBundleShaders_ExceptOnADedicatedServer()
    {
        var replacement = new ZallaTro.ShaderReplacment();
        replacement.findShadersByName();
        // Every shader in shaderlist is found except the one Host never loaded.
        Assert.Equal(replacement.shaderlist.Length - 1, replacement.shaders.Count);
        Assert.DoesNotContain(replacement.shaders, x => x.name == Host.MissingShader);

        // Before any swap, pot.mat reports its shader as Brivovel/Piece, as checked below.
        AssetBundle bundle = AssetBundle.LoadFromStream(new MemoryStream(Encoding.UTF8.GetBytes("pot.mat = Brivovel/Piece\nrug.mat = Brivovel/Rug\n")));
        GameObject pot = new GameObject("Pot");
        Host.Child(pot, "Mesh").AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { bundle.LoadAsset<Material>("pot.mat"), bundle.LoadAsset<Material>("rug.mat") };
        // On a dedicated server the swap is skipped, and the material keeps its bundle shader.
        ZNet.m_isDedicated = true;
        replacement.ReplaceShadersInObject(pot);
        Assert.Equal("Brivovel/Piece", bundle.LoadAsset<Material>("pot.mat").shader.name);
        ZNet.m_isDedicated = false;
        replacement.ReplaceShadersInObject(pot);
        // Otherwise every material on renderers in the children is swapped to the game's shader
        // instance, here Brivovel/Piece to Custom/Piece and Brivovel/Rug to Custom/Rug.
        Assert.Same(Shader.Find("Custom/Piece"), bundle.LoadAsset<Material>("pot.mat").shader);
        Assert.Same(Shader.Find("Custom/Rug"), bundle.LoadAsset<Material>("rug.mat").shader);
    }

    private static GameObject Item(string name)
    {
        GameObject item = new GameObject(name);
        item.AddComponent<ItemDrop>();
        return item;
    }

    // A monster prefab as the game holds it: active, outside any inactive container.
    private static GameObject Monster(string name, params string[] meshPaths)
    {
        GameObject monster = Host.Creature(name, meshPaths);
        monster.transform.parent = null;
        return monster;
    }

    private static HitData.DamageTypes Damages(GameObject item) => item.GetComponent<ItemDrop>().m_itemData.m_shared.m_damages;

    private static Recipe RecipeFor(GameObject item)
    {
        // The recipe refers to its item through ItemDrop, which is how GetRecipe finds it.
        var recipe = ScriptableObject.CreateInstance<Recipe>();
        recipe.m_item = item.GetComponent<ItemDrop>();
        return recipe;
    }

    // The game's ObjectDB, its items and a recipe loaded before it wakes.
    private static ObjectDB ObjectDb(GameObject item)
    {
        GameObject holder = new GameObject("_ObjectDB");
        // The holder is inactive while the item and recipe are added, and activating it afterwards
        // wakes ObjectDB with them already in place.
        holder.SetActive(false);
        ObjectDB db = holder.AddComponent<ObjectDB>();
        db.m_items.Add(item);
        db.m_recipes.Add(RecipeFor(item));
        holder.SetActive(true);
        return db;
    }

    private static WearNTear Piece(string name, WearNTear.MaterialType material)
    {
        GameObject piece = new GameObject(name);
        piece.AddComponent<Piece>();
        WearNTear wearNTear = piece.AddComponent<WearNTear>();
        wearNTear.m_materialType = material;
        return wearNTear;
    }

    private static HitData.DamageModifier[] Modifiers(GameObject piece)
    {
        HitData.DamageModifiers damages = piece.GetComponent<WearNTear>().m_damages;
        // The order chop, pickaxe, fire matches the expected triples in the targeting test.
        return new[] { damages.m_chop, damages.m_pickaxe, damages.m_fire };
    }

    // One effect with a namesake in the replacement list, one without.
    private static EffectList.EffectData[] Effects(EffectList list)
    {
        // The asserts read the returned array after the Replace calls, so they see only
        // replacements written into these EffectData entries.
        list.m_effectPrefabs = new[]
        {
            new EffectList.EffectData { m_prefab = new GameObject("vfx_hit") },
            new EffectList.EffectData { m_prefab = new GameObject("vfx_other") }
        };
        return list.m_effectPrefabs;
    }

    private class FloatComparer : IEqualityComparer<float>
    {
        /// <summary>
        /// Values count as equal within 0.0001, which absorbs float rounding in the scale steps.
        /// </summary>
        public bool Equals(float x, float y) => System.Math.Abs(x - y) < 0.0001f;
        /// <summary>
        /// A constant hash puts every value in one bucket, so Equals alone decides and stays
        /// consistent with the tolerance.
        /// </summary>
        public int GetHashCode(float value) => 0;
    }
}
