/*
 * Attaches LevelEffects components and pads their per-level setups. CreateLevelEffectAt and
 * CreateLevelEffectComponent add a LevelEffects to a visual transform. They link it to a renderer
 * and to the Humanoid on the transform's parent. CreateVisuals reads base values for a component,
 * then appends setups until there are six. Each added setup is shifted further by sumValue and
 * gets an object to enable by its level.
 */
using UnityEngine;

namespace NorleLix
{
    public class LevelEffectGenerator
    {
        /// <summary>
        /// Replaced on every CreateVisuals call; pickEnabledObject reads the values of the
        /// component handled last.
        /// </summary>
        private BaseLevelEffectSetupValue baseLevelEffectSetupValue = new BaseLevelEffectSetupValue();
        public void CreateVisuals(LevelEffects levelEffects)
        {
            baseLevelEffectSetupValue = new BaseLevelEffectSetupValue();
            baseLevelEffectSetupValue.getSetup(levelEffects);

            
            int currentLength = 0;
            
            if (levelEffects.m_levelSetups != null)
            {
                currentLength=levelEffects.m_levelSetups.Count;
            }

            // Existing setups are kept, and six or more means the loop adds nothing. With two
            // existing setups, four are added, offset by sumValue times 1 to 4.
            var maxEntries = 6;
            var missingEntries = maxEntries - currentLength;
            for (int i = 0; i < missingEntries; i++)
            {
                // maxAmount is the number being added, not the total, and lvl counts from 1 among
                // the added entries.
                var setup=createSetup(baseLevelEffectSetupValue.scale,baseLevelEffectSetupValue.saturation, baseLevelEffectSetupValue.hue, baseLevelEffectSetupValue.value,baseLevelEffectSetupValue.setEmmisive,baseLevelEffectSetupValue.emissive, baseLevelEffectSetupValue.sumValue*(i+1), missingEntries, i+1);
                levelEffects.m_levelSetups.Add(setup);
            }
            
            
            
        }

        public LevelEffects CreateLevelEffectAt(Transform visual,SkinnedMeshRenderer meshRenderer)
        {
            if (meshRenderer == null)
            {
                // visual needs a parent, since the parent's name and Humanoid are read.
                Debug.LogWarning("NO renderer to create Visual Effects:" + visual.parent.name);
                return null;
            }
            if (meshRenderer != null)
            {
                LevelEffects levelEffects = visual.gameObject.AddComponent<LevelEffects>();
                levelEffects.m_mainRender = meshRenderer;
                levelEffects.m_character = visual.parent.gameObject.GetComponent<Humanoid>();
                return levelEffects;
            }
            return null;
        }

        
        
        public LevelEffects CreateLevelEffectComponent(Transform visual)
        {
            // Only active renderers are found. Exactly one is needed: more than one logs a
            // warning, and none returns null silently.
            SkinnedMeshRenderer[] meshRenderers = visual.GetComponentsInChildren<SkinnedMeshRenderer>();
            if (meshRenderers.Length > 1)
            {
                Debug.LogWarning("To many renderers to create Visual Effects:" + visual.parent.name);
                return null;
            }
            if (meshRenderers.Length == 1)
            {
                LevelEffects levelEffects = visual.gameObject.AddComponent<LevelEffects>();
                levelEffects.m_mainRender = meshRenderers[0];
                levelEffects.m_character = visual.parent.gameObject.GetComponent<Humanoid>();
                return levelEffects;
            }
            return null;
        }



        private LevelEffects.LevelSetup createSetup(float scale,float saturation,float hue,float value,bool isEmissive,Color emission, float changeValue, int maxAmount, int lvl)
        {
            LevelEffects.LevelSetup setup = new LevelEffects.LevelSetup();
            // One offset moves scale, saturation, hue, value and emissive red, green and blue,
            // while alpha stays. With sumValue 0.1, the third added entry gets scale plus 0.3.
            setup.m_scale = scale + changeValue;
            setup.m_saturation = saturation + changeValue;
            setup.m_hue = hue + changeValue;
            setup.m_value = value + changeValue;
            setup.m_enableObject = pickEnabledObject(maxAmount, lvl);
            setup.m_setEmissiveColor = isEmissive;
            setup.m_emissiveColor = new Color(emission.r + changeValue, emission.g + changeValue,
                emission.b + changeValue, emission.a);

            return setup;
        }

        private GameObject pickEnabledObject(int maxAmount, int lvl)
        {
            
            // Six added: levels 5 and 6 take the level-3 object, levels 3 and 4 the level-2
            // object, the rest the base object. Three added: levels 3 and 2 take the level-3 and
            // level-2 objects. One or two added: level 2 takes level 3 and level 1 takes level 2.
            // Four or five added always take the base object.
            if (maxAmount == 6)
            {
                if (lvl > 4)
                {
                    return baseLevelEffectSetupValue.enabledObjectLevel3;
                }
                if (lvl > 2)
                {
                    return baseLevelEffectSetupValue.enabledObjectLevel2;
                }
            }

            if (maxAmount == 3)
            {
                if (lvl > 2)
                {
                    return baseLevelEffectSetupValue.enabledObjectLevel3;
                }
                if (lvl > 1)
                {
                    return baseLevelEffectSetupValue.enabledObjectLevel2;
                }
            }

            if ( maxAmount < 3)
            {
                if (lvl == 2)
                {
                    return baseLevelEffectSetupValue.enabledObjectLevel3;
                }
                if (lvl == 1)
                {
                    return baseLevelEffectSetupValue.enabledObjectLevel2;
                }
            }
            return baseLevelEffectSetupValue.enabledObject;
        }

    }
}
