/*
 * Prepares monster prefabs. setupMonsterList keeps the prefabs that carry a MonsterAI, and
 * changeMonsterResistance then walks that list. It gives each prefab level visuals through
 * LevelEffectGenerator and, for those with a Humanoid, a spirit damage modifier chosen by faction.
 * setupMonsterList must run first; until it has stored a list, changeMonsterResistance only logs a
 * warning.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NorleLix
{
	public class MonsterManager
	{
		private GameObject levelEffects = null;
		private GameObject stealEffect = null;
		/// <summary>
		/// Builds the LevelEffects components and their visuals for SetupLevelVisual.
		/// </summary>
		private LevelEffectGenerator levelEffectGenerator = new LevelEffectGenerator();
		private List<GameObject> monsters;
		// Needed externals
		public void SetVfx(GameObject levelEffects, GameObject stealEffect)
		{
			this.levelEffects = levelEffects;
			this.stealEffect = stealEffect;
		}

		private string[] names = new string[] { 
		};
		private String[] thiefName = new string[] { "Greyling", "Greydwarf", "Greydwarf_Elite", "Draugr", "Draugr_Elite", "Draugr_Ranged", "Skeleton", "Skeleton_NoArcher", "Skeleton_Poison", "Forsaken", "GoblinBrute", "GoblinArcher", "Goblin", "GoblinShaman" };

		/// <summary>
		/// A null list only logs a warning and keeps whatever list was stored before. Otherwise
		/// only prefabs with a MonsterAI component are kept, and prefabs without one are left out
		/// of every later step.
		/// </summary>
		public void setupMonsterList(List<GameObject> list)
        {
			if (list == null)
            {				
				Debug.LogWarning("I DID NOT FOUND PREFAB LIST!");
			}
            else
            {
				monsters = list.FindAll((GameObject x) => x.GetComponent<MonsterAI>() != null);
			}
		}


		public void changeMonsterResistance()
        {
            if (monsters == null)
            {				
				Debug.LogWarning("I DID NOT FOUND ANY MONSTERS!");
			}
            else
            {
				// Level visuals are set up for every monster, but the resistance change only
				// applies to those that also have a Humanoid component.
				foreach (var monster in monsters)
				{
					Humanoid component = monster.GetComponent<Humanoid>();
					SetupLevelVisual(monster);
                    if (component != null)
                    {
						changeResistanceForException(component);
					}
				}

			}
			
		}

        /// <summary>
        /// Three names return at once. For the other listed names, a new LevelEffects is built on
        /// the SkinnedMeshRenderer at a fixed child path (e.g. Lox uses "Visual/offset/Body"), and
        /// nothing happens if that path is missing. Every other prefab keeps its existing
        /// LevelEffects or gets an empty one. Whichever component results then has its visuals
        /// created.
        /// </summary>
        private void SetupLevelVisual(GameObject gameObject)
        {
			// The Visual child is passed to the generator in both branches below, so a prefab
			// without it hands over null.
			Transform character = gameObject.transform.Find("Visual");
			LevelEffects levelEffects = gameObject.GetComponentInChildren<LevelEffects>();
			bool addEmptyLevelEffects = true;
			String[] scaleException = new string[] { "Lox",
			"Wraith",
			"TentaRoot",
			"TheHive",
			"Hatchling",
			"GoblinKing",
			"Eikthyr",
			"Bonemass",
			"Frog",
			"Haugbui",
			"Greydwarf_Mystic",
			"Varsvin",
			"Varsvin_Brute",
			"Varsvin_Hunter",
			"SeekerQueen" };
			if (gameObject.name == "TheHive" || gameObject.name == "Haugbui" || gameObject.name == "Greydwarf_Mystic")
			{
				return;
			}
			if (scaleException.Contains(gameObject.name))
			{
				Transform transformWithSkinnedMesh = null;
				switch (gameObject.name)
				{
					case "Lox":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/offset/Body");
						break;
					case "Wraith":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/wraith/wraith");
						break;
					case "TentaRoot":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/Tentaroots/Cube.001");
						break;
					case "Hatchling":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/Hatchling_mountain/Hatchling");
						break;
					case "GoblinKing":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/Yagluth");
						break;
					case "Eikthyr":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/Deer");
						break;
					case "Bonemass":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/model/bonemass");
						break;
					case "Varsvin":
					case "Varsvin_Brute":
					case "Varsvin_Hunter":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/Body");
						break;
					case "Frog":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/Frog2_mesh");
						break;
					case "Haugbui":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/Frog2_mesh");
						break;
					case "Greydwarf_Mystic":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/Frog2_mesh");
						break;
					case "SeekerQueen":
						transformWithSkinnedMesh = gameObject.transform.Find("Visual/Cube");
						break;
				}

				if (transformWithSkinnedMesh == null)
				{
					
					return;
				}

				levelEffects = levelEffectGenerator.CreateLevelEffectAt(character, transformWithSkinnedMesh.GetComponent<SkinnedMeshRenderer>());
			}
            else
            {
				if (addEmptyLevelEffects && levelEffects == null)
				{
					levelEffects = levelEffectGenerator.CreateLevelEffectComponent(character);
				}

			}

            if (levelEffects != null)
            {
				levelEffectGenerator.CreateVisuals(levelEffects);
			}
		}

		/// <summary>
		/// Factions without a case keep their current spirit modifier. For example, an Undead
		/// humanoid becomes VeryWeak to spirit, while SeaMonsters and MountainMonsters become
		/// VeryResistant.
		/// </summary>
		private void changeSpiritResistance(Humanoid humanoid)
        {
            switch (humanoid.m_faction)
            {
				case Character.Faction.AnimalsVeg:
					humanoid.m_damageModifiers.m_spirit = HitData.DamageModifier.Normal;
                    break;
				case Character.Faction.ForestMonsters:
					humanoid.m_damageModifiers.m_spirit = HitData.DamageModifier.Resistant;
					break;
				case Character.Faction.SeaMonsters:
					humanoid.m_damageModifiers.m_spirit = HitData.DamageModifier.VeryResistant;
					break;
				case Character.Faction.Undead:
					humanoid.m_damageModifiers.m_spirit = HitData.DamageModifier.VeryWeak;
					break;
                case Character.Faction.Demon:
					humanoid.m_damageModifiers.m_spirit = HitData.DamageModifier.Weak;
					break;
				case Character.Faction.PlainsMonsters:
					humanoid.m_damageModifiers.m_spirit = HitData.DamageModifier.Normal;
					break;
				case Character.Faction.MountainMonsters:
					humanoid.m_damageModifiers.m_spirit = HitData.DamageModifier.VeryResistant;
					break;

			}
		}
		/// <summary>
		/// Every Humanoid passed here gets the faction-based spirit change and nothing else.
		/// </summary>
		private void changeResistanceForException(Humanoid humanoid)
		{
			changeSpiritResistance(humanoid);
		}
	}
}
