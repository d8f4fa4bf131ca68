// Stand-in for the survival game's API (global namespace): the game's classes with only the members
// that NorleLix calls, as plain data and small working methods. Not the game's code. The methods that
// NorleLix patches are real, never inlined, and called by the host as the game calls them.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Game : MonoBehaviour
{
    /// <summary>
    /// The body is empty in this stub, while the game's own Game.Awake starts the game; here only
    /// what a patch adds to it runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
    }
}

public class ZNet : MonoBehaviour
{
    // A stand-in setting: the host turns it on to run as a dedicated server.
    public static bool m_isDedicated;

    public bool IsDedicated() => m_isDedicated;
}

public class ZNetScene : MonoBehaviour
{
    public List<GameObject> m_prefabs = new List<GameObject>();

    /// <summary>
    /// Empty in this stub, unlike the game's ZNetScene.Awake, which builds its prefab lookup from
    /// m_prefabs; here m_prefabs is read only by code patched onto this method.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
    }
}

// The networked data of one object: a key/value store.
public class ZDO
{
    private readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

    public bool GetBool(string name, bool defaultValue = false) => m_values.TryGetValue(name, out var value) ? (bool)value : defaultValue;
    public int GetInt(string name, int defaultValue = 0) => m_values.TryGetValue(name, out var value) ? (int)value : defaultValue;
    public void Set(string name, bool value) => m_values[name] = value;
    public void Set(string name, int value) => m_values[name] = value;
}

public class ZNetView : MonoBehaviour
{
    // Set by the host before it spawns an object that it brings back from a saved ZDO.
    public static ZDO m_initZDO;
    public ZDO m_zdo;

    private void Awake()
    {
        m_zdo = m_initZDO ?? new ZDO();
        m_initZDO = null;
    }
}

public static class Utils
{
    public static string GetPrefabName(GameObject gameObject)
    {
        string name = gameObject.name;
        int clone = name.IndexOf('(');
        return (clone >= 0 ? name.Substring(0, clone) : name).Trim();
    }
}

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance;
    public List<GameObject> m_items = new List<GameObject>();
    public List<Recipe> m_recipes = new List<Recipe>();
    public List<StatusEffect> m_StatusEffects = new List<StatusEffect>();
    private Dictionary<int, GameObject> m_itemByHash = new Dictionary<int, GameObject>();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        instance = this;
        m_itemByHash.Clear();
        foreach (var item in m_items)
            m_itemByHash[item.name.GetHashCode()] = item;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void CopyOtherDB(ObjectDB other)
    {
        m_items = new List<GameObject>(other.m_items);
        m_recipes = new List<Recipe>(other.m_recipes);
        m_StatusEffects = new List<StatusEffect>(other.m_StatusEffects);
        Awake();
    }

    public GameObject GetItemPrefab(string name) => m_itemByHash.TryGetValue(name.GetHashCode(), out var item) ? item : null;
    public Recipe GetRecipe(ItemDrop.ItemData item) => m_recipes.Find(x => x.m_item != null && x.m_item.m_itemData == item);
    public StatusEffect GetStatusEffect(int hash) => m_StatusEffects.Find(x => x.GetHashCode() == hash);
}

public class Recipe : ScriptableObject
{
    public ItemDrop m_item;
}

public class ItemDrop : MonoBehaviour
{
    public ItemData m_itemData = new ItemData();

    [Serializable]
    public class ItemData
    {
        public SharedData m_shared = new SharedData();

        [Serializable]
        public class SharedData
        {
            public HitData.DamageTypes m_damages;
            public float m_food;
            public float m_foodStamina;
            public float m_foodEitr;
            public float m_foodRegen;
            public float m_foodBurnTime;
            public StatusEffect m_attackStatusEffect;
            public EffectList m_hitEffect = new EffectList();
            public EffectList m_hitTerrainEffect = new EffectList();
            public EffectList m_holdStartEffect = new EffectList();
            public EffectList m_trailStartEffect = new EffectList();
            public EffectList m_blockEffect = new EffectList();
        }
    }
}

public class HitData
{
    public DamageTypes m_damage;
    public Vector3 m_point;

    public enum DamageType
    {
        Blunt,
        Slash,
        Pierce
    }

    public enum DamageModifier
    {
        Normal,
        Resistant,
        Weak,
        VeryResistant,
        VeryWeak
    }

    [Serializable]
    public struct DamageTypes
    {
        public float m_damage;
        public float m_blunt;
        public float m_spirit;
    }

    [Serializable]
    public struct DamageModPair
    {
        public DamageType m_type;
        public DamageModifier m_modifier;
    }

    [Serializable]
    public struct DamageModifiers
    {
        public DamageModifier m_blunt;
        public DamageModifier m_slash;
        public DamageModifier m_pierce;
        public DamageModifier m_chop;
        public DamageModifier m_pickaxe;
        public DamageModifier m_fire;
        public DamageModifier m_spirit;

        public void Apply(List<DamageModPair> modifiers)
        {
            foreach (var pair in modifiers)
            {
                switch (pair.m_type)
                {
                    case DamageType.Blunt:
                        m_blunt = pair.m_modifier;
                        break;
                    case DamageType.Slash:
                        m_slash = pair.m_modifier;
                        break;
                    case DamageType.Pierce:
                        m_pierce = pair.m_modifier;
                        break;
                }
            }
        }
    }
}

[Serializable]
public class EffectList
{
    public EffectData[] m_effectPrefabs = new EffectData[0];

    [Serializable]
    public class EffectData
    {
        public GameObject m_prefab;
        public bool m_enabled = true;
        public int m_variant;
        public bool m_attach;
        public bool m_scale;
        public string m_childTransform;
    }
}

public class Character : MonoBehaviour
{
    public enum Faction
    {
        AnimalsVeg,
        ForestMonsters,
        SeaMonsters,
        Undead,
        Demon,
        PlainsMonsters,
        MountainMonsters
    }

    public Faction m_faction;
    public HitData.DamageModifiers m_damageModifiers;
    public float m_health = 100f;
    public float m_currentHealth = 100f;
    // A state that the host sets.
    public bool m_swimming;
    public EffectList m_deathEffects = new EffectList();
    public EffectList m_hitEffects = new EffectList();
    public EffectList m_critHitEffects = new EffectList();
    public EffectList m_backstabHitEffects = new EffectList();
    public EffectList m_jumpEffects = new EffectList();
    public EffectList m_slideEffects = new EffectList();
    public EffectList m_tarEffects = new EffectList();
    public EffectList m_waterEffects = new EffectList();
    [NonSerialized]
    private readonly SEMan m_seman;

    public Character()
    {
        m_seman = new SEMan(this);
    }

    public SEMan GetSEMan() => m_seman;
    public bool IsSwimming() => m_swimming;
    public float GetHealthPercentage() => m_currentHealth / m_health;
    public Vector3 GetTopPoint() => transform.position;
    public void Heal(float hp) => m_currentHealth = Math.Min(m_currentHealth + hp, m_health);
    /// <summary>
    /// Subtracts m_damage straight from health, without the resistances, blocking and status
    /// effects that the game's Character.Damage applies first.
    /// </summary>
    public void Damage(HitData hit) => m_currentHealth -= hit.m_damage.m_damage;

    // Spawns the death effects' prefabs, as the game does, and returns the spawned objects.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public List<GameObject> OnDeath()
    {
        var spawned = new List<GameObject>();
        foreach (var effect in m_deathEffects.m_effectPrefabs)
        {
            if (effect.m_enabled && effect.m_prefab)
                spawned.Add(Instantiate(effect.m_prefab));
        }
        return spawned;
    }
}

public class Humanoid : Character
{
    public EffectList m_dropEffects = new EffectList();
    public EffectList m_consumeItemEffects = new EffectList();
    public EffectList m_perfectBlockEffect = new EffectList();
    public EffectList m_pickupEffects = new EffectList();

    [Serializable]
    public class ItemSet
    {
    }
}

public class MonsterAI : MonoBehaviour
{
}

// The status effects on one character.
public class SEMan
{
    private readonly Character m_character;
    private readonly List<StatusEffect> m_statusEffects = new List<StatusEffect>();

    public SEMan(Character character)
    {
        m_character = character;
    }

    public void AddStatusEffect(StatusEffect statusEffect)
    {
        statusEffect.Setup(m_character);
        m_statusEffects.Add(statusEffect);
    }

    public bool HaveStatusEffect(string name) => m_statusEffects.Exists(x => x.name == name);
}

public class StatusEffect : ScriptableObject
{
    public string m_name = "";
    public string m_category = "";
    public Sprite m_icon;
    public float m_ttl;
    public string m_tooltip = "";
    public string m_activationAnimation = "";
    public EffectList m_startEffects = new EffectList();
    public float m_time;
    public Character m_character;

    public virtual void Setup(Character character)
    {
        m_character = character;
    }

    public virtual void UpdateStatusEffect(float dt)
    {
        m_time += dt;
    }

    public virtual void ModifyDamageMods(ref HitData.DamageModifiers modifiers)
    {
    }

    public virtual void ModifySpeed(float baseSpeed, ref float speed)
    {
    }

    public StatusEffect Clone() => (StatusEffect)MemberwiseClone();
}

public class SE_Stats : StatusEffect
{
    public float m_tickInterval;
    public float m_tickTimer;
    public float m_healthPerTick;
    public float m_healthPerTickMinHealthPercentage;
    public float m_healthOverTimeDuration;
    public float m_healthOverTimeInterval;
    public float m_healthOverTimeTickHP;
    public float m_healthOverTimeTicks;
    public float m_healthOverTimeTimer;

    public override void Setup(Character character)
    {
        base.Setup(character);
        if (m_healthOverTimeInterval > 0f)
            m_healthOverTimeTicks = m_healthOverTimeDuration / m_healthOverTimeInterval;
    }
}

public class SE_Shield : StatusEffect
{
    public float m_absorbDamage;
    public EffectList m_breakEffects = new EffectList();
    public EffectList m_hitEffects = new EffectList();
}

public class LevelEffects : MonoBehaviour
{
    public static Dictionary<string, Material> m_materials = new Dictionary<string, Material>();
    public Renderer m_mainRender;
    public GameObject m_baseEnableObject;
    public Character m_character;
    public List<LevelSetup> m_levelSetups = new List<LevelSetup>();

    [Serializable]
    public class LevelSetup
    {
        public float m_scale = 1f;
        public float m_hue;
        public float m_saturation;
        public float m_value;
        public bool m_setEmissiveColor;
        public Color m_emissiveColor = Color.white;
        public GameObject m_enableObject;
    }

    // The game shows a creature's level here; NorleLix's patch replaces it.
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetupLevelVisualization(int level)
    {
    }
}

public class Ragdoll : MonoBehaviour
{
    public Renderer m_mainModel;
}

public class Piece : MonoBehaviour
{
    public bool m_primaryTarget;
    public EffectList m_placeEffect = new EffectList();
}

public class WearNTear : MonoBehaviour
{
    public enum MaterialType
    {
        Wood,
        Stone,
        Iron,
        HardWood
    }

    public MaterialType m_materialType;
    public HitData.DamageModifiers m_damages;
    public EffectList m_hitEffect = new EffectList();
}

public class Door : MonoBehaviour
{
}

public class CraftingStation : MonoBehaviour
{
}

public class StationExtension : MonoBehaviour
{
}

public class Container : MonoBehaviour
{
}

public class SpawnArea : MonoBehaviour
{
    public EffectList m_spawnEffects = new EffectList();
}

public class Destructible : MonoBehaviour
{
    public EffectList m_hitEffect = new EffectList();
    public EffectList m_destroyedEffect = new EffectList();
}

public class MineRock : MonoBehaviour
{
    public EffectList m_hitEffect = new EffectList();
    public EffectList m_destroyedEffect = new EffectList();
}

public class MineRock5 : MonoBehaviour
{
    public EffectList m_hitEffect = new EffectList();
    public EffectList m_destroyedEffect = new EffectList();
}

public class Projectile : MonoBehaviour
{
    public EffectList m_hitEffects = new EffectList();
    public EffectList m_hitWaterEffects = new EffectList();
    public EffectList m_spawnOnHitEffects = new EffectList();
}

public class Pickable : MonoBehaviour
{
    public EffectList m_pickEffector = new EffectList();
}

public class FootStep : MonoBehaviour
{
    public List<StepEffect> m_effects = new List<StepEffect>();

    [Serializable]
    public class StepEffect
    {
        public GameObject[] m_effectPrefabs = new GameObject[0];
    }
}
