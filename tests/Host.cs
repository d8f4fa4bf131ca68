// The hosts' part for the tests: the loader wakes and destroys the plug-in, the game loads its
// shaders and prefabs and calls the methods that the plug-in patches.
using System;
using System.IO;
using System.Linq;
using NorleLix;
using UnityEngine;
using Xunit;

// Harmony patches and src/'s static fields are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorleLix.Tests;

public static class Host
{
    // The test game lacks this one of the shaders that ShaderReplacment knows.
    public const string MissingShader = "Unlit/Lighting";
    public static readonly string[] Kinds = { "Lox", "Wolf", "Neck", "Hare", "Hatchling", "Serpent" };
    private static readonly GameObject Prefabs = new GameObject("GamePrefabs");

    static Host()
    {
        Prefabs.SetActive(false);
        foreach (string shader in new ZallaTro.ShaderReplacment().shaderlist.Where(x => x != MissingShader))
            Shader.Load(shader);
    }

    public static GameObject LoadPlugin()
    {
        GameObject loader = new GameObject("BepInEx_Manager");
        loader.AddComponent<Launch>();
        return loader;
    }

    // Game.Awake, then ZNetScene.Awake with these prefabs.
    public static void StartWorld(params GameObject[] prefabs)
    {
        new GameObject("_GameMain").AddComponent<Game>();
        StartScene(prefabs);
    }

    public static void StartScene(GameObject[] prefabs)
    {
        GameObject scene = new GameObject("_ZNetScene");
        scene.SetActive(false);
        scene.AddComponent<ZNetScene>().m_prefabs.AddRange(prefabs);
        scene.SetActive(true);
    }

    // A prefab of the game, kept inactive, with a skinned mesh at each path.
    public static GameObject Creature(string name, params string[] meshPaths)
    {
        GameObject creature = Child(Prefabs, name);
        creature.AddComponent<ZNetView>();
        creature.AddComponent<Humanoid>();
        creature.AddComponent<MonsterAI>();
        Child(creature, "Visual");
        foreach (string path in meshPaths)
        {
            GameObject mesh = path.Split('/').Aggregate(creature, (parent, part) => parent.transform.Find(part)?.gameObject ?? Child(parent, part));
            mesh.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new[] { Material(name), Material(name + "_eyes") };
        }
        return creature;
    }

    public static GameObject[] CreaturesOfAllKinds() => new[]
    {
        Creature("Lox", "Visual/offset/Body", "Visual/offset/Furr1"),
        Creature("Wolf", "Visual/WolfMesh"),
        Creature("Neck", "Visual/Body"),
        Creature("Hare", "Visual/HareMesh"),
        Creature("Hatchling", "Visual/Hatchling_mountain/Hatchling", "Visual/Hatchling_mountain/Hatchling.001"),
        Creature("Serpent", "Visual/SerpentMesh")
    };

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    public static Material Material(string name, string shader = "Custom/Creature") => new Material(Shader.Find(shader)) { name = name };

    // What the plug-in logged while the action ran.
    public static string Logged(Action action)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
