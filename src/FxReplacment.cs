/*
 * Swaps the effect prefabs that game components refer to for prefabs of the same name from a list
 * given through setInstance. Each Replace method takes a GameObject and looks up the component
 * types it handles: spawn areas, destructibles, projectiles, pickables, mine rocks, humanoids,
 * footsteps, item drops, pieces and wear-and-tear. It passes each non-null EffectList's prefab
 * array to findEffectsAndChange, which matches by exact name and writes the match into the entry
 * in place. Prefabs with no match are left as they are. setInstance must run before any Replace
 * method, because every lookup searches allPrefabs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace NorleLix;

public class FxReplacment
{
	/// <summary>
	/// Replacement pool searched by name; it holds the caller's list itself, so changes the caller
	/// makes to that list later are seen here.
	/// </summary>
	private List<GameObject> allPrefabs;

	/// <summary>
	/// Prefix for this class's warning messages.
	/// </summary>
	private string projectName = "[NorleLix]";

	public void setInstance(List<GameObject> gameObjects)
	{
		allPrefabs = gameObjects;
	}

	/// <summary>
	/// A null object is ignored without a message; one object can carry several of these
	/// components, and each one found is processed.
	/// </summary>
	public void ReplaceOnObject(GameObject gameObject)
	{
		if (gameObject == null)
		{
			return;
		}
		SpawnArea spawnArea = gameObject.GetComponent<SpawnArea>();
		if (spawnArea != null)
		{
			EffectList spawnEffects = spawnArea.m_spawnEffects;
			if (spawnEffects != null)
			{
				findEffectsAndChange(spawnEffects.m_effectPrefabs);
			}
		}
		Destructible destructible = gameObject.GetComponent<Destructible>();
		if (destructible != null)
		{
			EffectList hitEffect = destructible.m_hitEffect;
			if (hitEffect != null)
			{
				findEffectsAndChange(hitEffect.m_effectPrefabs);
			}
			EffectList destroyedEffect = destructible.m_destroyedEffect;
			if (destroyedEffect != null)
			{
				findEffectsAndChange(destroyedEffect.m_effectPrefabs);
			}
		}
		Projectile projectile = gameObject.GetComponent<Projectile>();
		if (projectile != null)
		{
			EffectList hitEffects = projectile.m_hitEffects;
			if (hitEffects != null)
			{
				findEffectsAndChange(hitEffects.m_effectPrefabs);
			}
			EffectList hitWaterEffects = projectile.m_hitWaterEffects;
			if (hitWaterEffects != null)
			{
				findEffectsAndChange(hitWaterEffects.m_effectPrefabs);
			}
			EffectList spawnOnHitEffects = projectile.m_spawnOnHitEffects;
			if (spawnOnHitEffects != null)
			{
				findEffectsAndChange(spawnOnHitEffects.m_effectPrefabs);
			}
		}
	}

	/// <summary>
	/// The caller must pass a non-null object, because GetComponent is called on it directly.
	/// </summary>
	public void ReplaceOnVegetation(GameObject gameObject)
	{
		Pickable pickable = gameObject.GetComponent<Pickable>();
		if (pickable != null)
		{
			fixPlant(pickable);
		}
		Destructible destructible = gameObject.GetComponent<Destructible>();
		if (destructible != null)
		{
			fixDestructible(destructible);
		}
		MineRock5 mineRock5 = gameObject.GetComponent<MineRock5>();
		if (mineRock5 != null)
		{
			fixMineRock5(mineRock5);
		}
		MineRock mineRock = gameObject.GetComponent<MineRock>();
		if (mineRock != null)
		{
			fixMineRock(mineRock);
		}
	}

	private void fixPlant(Pickable pickable)
	{
		EffectList pickEffector = pickable.m_pickEffector;
		if (pickEffector != null)
		{
			findEffectsAndChange(pickEffector.m_effectPrefabs);
		}
	}

	private void fixDestructible(Destructible destructible)
	{
		EffectList hitEffect = destructible.m_hitEffect;
		if (hitEffect != null)
		{
			findEffectsAndChange(hitEffect.m_effectPrefabs);
		}
		EffectList destroyedEffect = destructible.m_destroyedEffect;
		if (destroyedEffect != null)
		{
			findEffectsAndChange(destroyedEffect.m_effectPrefabs);
		}
	}

	private void fixMineRock5(MineRock5 mineRock5)
	{
		EffectList hitEffect = mineRock5.m_hitEffect;
		if (hitEffect != null)
		{
			findEffectsAndChange(hitEffect.m_effectPrefabs);
		}
		EffectList destroyedEffect = mineRock5.m_destroyedEffect;
		if (destroyedEffect != null)
		{
			findEffectsAndChange(destroyedEffect.m_effectPrefabs);
		}
	}

	private void fixMineRock(MineRock mineRock)
	{
		EffectList hitEffect = mineRock.m_hitEffect;
		if (hitEffect != null)
		{
			findEffectsAndChange(hitEffect.m_effectPrefabs);
		}
		EffectList destroyedEffect = mineRock.m_destroyedEffect;
		if (destroyedEffect != null)
		{
			findEffectsAndChange(destroyedEffect.m_effectPrefabs);
		}
	}

	/// <summary>
	/// Logs and stops when the object is null or has no Humanoid, so FootStep effects are only
	/// swapped on objects that also carry a Humanoid.
	/// </summary>
	public void ReplaceOnMonster(GameObject gameObject)
	{
		if (gameObject == null)
		{
			Debug.LogWarning(projectName + ":: GameObject not found");
			return;
		}
		Humanoid component = gameObject.GetComponent<Humanoid>();
		if (component == null)
		{
			Debug.LogWarning(projectName + ":: GameObject not found");
			return;
		}
		EffectList dropEffects = component.m_dropEffects;
		if (dropEffects != null)
		{
			findEffectsAndChange(dropEffects.m_effectPrefabs);
		}
		EffectList backstabHitEffects = component.m_backstabHitEffects;
		if (backstabHitEffects != null)
		{
			findEffectsAndChange(backstabHitEffects.m_effectPrefabs);
		}
		EffectList consumeItemEffects = component.m_consumeItemEffects;
		if (consumeItemEffects != null)
		{
			findEffectsAndChange(consumeItemEffects.m_effectPrefabs);
		}
		EffectList critHitEffects = component.m_critHitEffects;
		if (critHitEffects != null)
		{
			findEffectsAndChange(critHitEffects.m_effectPrefabs);
		}
		EffectList deathEffects = component.m_deathEffects;
		if (deathEffects != null)
		{
			findEffectsAndChange(deathEffects.m_effectPrefabs);
		}
		EffectList hitEffects = component.m_hitEffects;
		if (hitEffects != null)
		{
			findEffectsAndChange(hitEffects.m_effectPrefabs);
		}
		EffectList jumpEffects = component.m_jumpEffects;
		if (jumpEffects != null)
		{
			findEffectsAndChange(jumpEffects.m_effectPrefabs);
		}
		EffectList perfectBlockEffect = component.m_perfectBlockEffect;
		if (perfectBlockEffect != null)
		{
			findEffectsAndChange(perfectBlockEffect.m_effectPrefabs);
		}
		EffectList pickupEffects = component.m_pickupEffects;
		if (pickupEffects != null)
		{
			findEffectsAndChange(pickupEffects.m_effectPrefabs);
		}
		EffectList slideEffects = component.m_slideEffects;
		if (slideEffects != null)
		{
			findEffectsAndChange(slideEffects.m_effectPrefabs);
		}
		EffectList tarEffects = component.m_tarEffects;
		if (tarEffects != null)
		{
			findEffectsAndChange(tarEffects.m_effectPrefabs);
		}
		EffectList waterEffects = component.m_waterEffects;
		if (waterEffects != null)
		{
			findEffectsAndChange(waterEffects.m_effectPrefabs);
		}
		FootStep footStep = gameObject.GetComponent<FootStep>();
		if (footStep != null)
		{
			// Footstep prefab arrays hold plain GameObjects rather than EffectData, so each one is
			// copied into a list, matched by name, and written back as a new array; null slots and
			// unmatched names keep their original entry.
			foreach (FootStep.StepEffect item in footStep.m_effects)
			{
				List<GameObject> list = new List<GameObject>();
				list.AddRange(item.m_effectPrefabs);
				for (int i = 0; i < list.Count; i++)
				{
					if (list[i] == null)
					{
						continue;
					}
					string name = list[i].name;
					GameObject replacement = allPrefabs.Find((GameObject x) => x.name == name);
					if (replacement == null)
					{
						continue;
					}
					list[i] = replacement;
				}
				item.m_effectPrefabs = list.ToArray();
			}
		}
	}

	/// <summary>
	/// m_itemData and its m_shared data are read without checks, so any ItemDrop passed here needs
	/// both set.
	/// </summary>
	public void ReplaceOnItem(GameObject gameObject)
	{
		if (gameObject == null)
		{
			return;
		}
		ItemDrop component = gameObject.GetComponent<ItemDrop>();
		if (component == null)
		{
			return;
		}
		EffectList hitEffect = component.m_itemData.m_shared.m_hitEffect;
		if (hitEffect != null)
		{
			findEffectsAndChange(hitEffect.m_effectPrefabs);
		}
		EffectList hitTerrainEffect = component.m_itemData.m_shared.m_hitTerrainEffect;
		if (hitTerrainEffect != null)
		{
			findEffectsAndChange(hitTerrainEffect.m_effectPrefabs);
		}
		EffectList holdStartEffect = component.m_itemData.m_shared.m_holdStartEffect;
		if (holdStartEffect != null)
		{
			findEffectsAndChange(holdStartEffect.m_effectPrefabs);
		}
		EffectList trailStartEffect = component.m_itemData.m_shared.m_trailStartEffect;
		if (trailStartEffect != null)
		{
			findEffectsAndChange(trailStartEffect.m_effectPrefabs);
		}
		EffectList blockEffect = component.m_itemData.m_shared.m_blockEffect;
		if (blockEffect != null)
		{
			findEffectsAndChange(blockEffect.m_effectPrefabs);
		}
	}

	/// <summary>
	/// Handles a piece's placement effect and its wear-and-tear hit effect; an object may have
	/// either component, both or neither.
	/// </summary>
	public void ReplaceFxOnPiece(GameObject gameObject)
	{
		if (gameObject == null)
		{
			return;
		}
		Piece piece = gameObject.GetComponent<Piece>();
		if (piece != null)
		{
			EffectList placeEffect = piece.m_placeEffect;
			if (placeEffect != null)
			{
				findEffectsAndChange(placeEffect.m_effectPrefabs);
			}
		}
		WearNTear wearNTear = gameObject.GetComponent<WearNTear>();
		if (wearNTear != null)
		{
			EffectList hitEffect = wearNTear.m_hitEffect;
			if (hitEffect != null)
			{
				findEffectsAndChange(hitEffect.m_effectPrefabs);
			}
		}
	}

	/// <summary>
	/// Example: an entry whose prefab is named A gets the element of allPrefabs named exactly A; if
	/// none exists, the entry keeps its prefab. Assigning to the loop variable's field compiles
	/// only because EffectData is a class, so the owning component sees the change without the
	/// array being reassigned.
	/// </summary>
	private void findEffectsAndChange(EffectList.EffectData[] effects)
	{
		if (effects == null || effects.Length == 0)
		{
			return;
		}
		foreach (EffectList.EffectData effectData in effects)
		{
			if (effectData.m_prefab == null)
			{
				continue;
			}
			string fxName = effectData.m_prefab.name;
			// List.Find returns the first match, so when allPrefabs holds duplicate names, the
			// earliest one is used.
			GameObject gameObject = allPrefabs.Find((GameObject x) => x.name == fxName);
			if (gameObject != null)
			{
				effectData.m_prefab = gameObject;
			}
		}
	}
}
