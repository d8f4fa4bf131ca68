/*
 * Copies the appearance values for a creature's top level out of a LevelEffects component: scale,
 * saturation, hue and value shifts, the object to enable, and the emissive colour. getSetup reads
 * the last entry of m_levelSetups when the list has one. Otherwise setValues derives the values
 * from the transform's Y scale and the number of setups. For a character whose GameObject is named
 * "Deer", EditDeer then keeps the first two setups' enable objects as the level 2 and 3 objects
 * and points both setups at a sibling named "Antler1".
 */
using System.Linq;
using UnityEngine;

namespace NorleLix;

public class BaseLevelEffectSetupValue
{
	public float scale = 1.1f;

	public float saturation = 0.5f;

	public float hue = -0.1f;

	public float value = -0.1f;

	public LevelEffects.LevelSetup setup = null;

	public GameObject enabledObject = null;

	public GameObject enabledObjectLevel2 = null;

	public GameObject enabledObjectLevel3 = null;

	public bool setEmmisive = false;

	public Color emissive = Color.white;

	public float sumValue = 0.05f;

	public void getSetup(LevelEffects levelEffects)
	{
		if (levelEffects == null)
		{
			Debug.LogWarning("I should not be here i am null");
			return;
		}
		int levelCount = 0;
		if (levelEffects.m_levelSetups != null && levelEffects.m_levelSetups.Count > 0)
		{
			levelCount = levelEffects.m_levelSetups.Count;
			setup = levelEffects.m_levelSetups.Last();
		}
		// Only the last setup is read; the level 2 and 3 fields get its enable object too, and
		// EditDeer may overwrite them afterwards.
		if (levelCount != 0 && setup != null)
		{
			scale = setup.m_scale;
			saturation = setup.m_saturation;
			hue = setup.m_hue;
			value = setup.m_value;
			enabledObject = setup.m_enableObject;
			emissive = setup.m_emissiveColor;
			setEmmisive = setup.m_setEmissiveColor;
			enabledObjectLevel2 = enabledObject;
			enabledObjectLevel3 = enabledObject;
		}
		else
		{
			// Reached with a count of 0, or with a non-empty list whose last entry is null;
			// setValues only handles counts 0 to 2, so any other count keeps the field defaults.
			setValues(levelCount, levelEffects);
		}
		if (levelEffects.m_character == null)
		{
			return;
		}
		if (levelEffects.m_character.gameObject.name == "Deer")
		{
			EditDeer(levelEffects);
		}
		if (levelEffects.m_character.gameObject.name == "Boar")
		{
			EditBoar(levelEffects);
		}
	}

	/// <summary>
	/// Expects at least two setups, a non-null first enable object, and a child named "Antler1"
	/// under that object's parent. It changes the LevelEffects setups themselves, so both levels
	/// then enable Antler1, while the original objects stay in the level fields.
	/// </summary>
	private void EditDeer(LevelEffects levelEffects)
	{
		GameObject level2Object = levelEffects.m_levelSetups[0].m_enableObject;
		GameObject level3Object = levelEffects.m_levelSetups[1].m_enableObject;
		enabledObjectLevel2 = level2Object;
		enabledObjectLevel3 = level3Object;
		Transform parent = level2Object.transform.parent;
		GameObject antler1 = parent.Find("Antler1").gameObject;
		enabledObject = antler1;
		levelEffects.m_levelSetups[0].m_enableObject = antler1;
		levelEffects.m_levelSetups[1].m_enableObject = antler1;
	}

	private void EditBoar(LevelEffects levelEffects)
	{
	}

	/// <summary>
	/// Example: a Y scale of 1.0 with one level gives scale 1.05, saturation 0.5, and hue and value
	/// of -0.05.
	/// </summary>
	private void setValues(int levels, LevelEffects levelEffects)
	{
		float y = levelEffects.transform.localScale.y;
		if (levels == 0)
		{
			scale = y;
			saturation = 0f;
			hue = 0f;
			value = 0f;
		}
		if (levels == 1)
		{
			scale = y + 0.05f;
			saturation = 0.5f;
			hue = -0.05f;
			value = -0.05f;
		}
		if (levels == 2)
		{
			scale = y + 0.1f;
			saturation = 0.5f;
			hue = -0.1f;
			value = -0.1f;
		}
	}
}
