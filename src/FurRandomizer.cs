/*
 * Gives certain spawned creatures a random skin that stays fixed once chosen. On Awake it checks
 * the cleaned object name against a fixed creature list and finds that creature's renderers. It
 * then keeps the MaterialPack entries whose animal matches. Next it either reuses the pack index
 * stored in the object's ZDO or rolls a new one and stores it. setSkin copies the chosen pack's
 * materials onto the renderers, using a slot layout per creature. The shared pack list must
 * already hold entries for a creature before its Awake; createMaterialPacks can fill it from the
 * resource loader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NorleLix
{
    [Serializable]
    public class FurRandomizer : MonoBehaviour
    {
        /// <summary>
        /// Static initialiser: the Launch loader reference is copied once when the type is first
        /// initialised.
        /// </summary>
        public static ModResourceLoader modResourceLoader= global::NorleLix.Launch.modResourceLoader;
        /// <summary>
        /// Refers to the same list object as ItemSetBuilder.materialPacks, so packs added by
        /// buildPack are seen by every instance.
        /// </summary>
        List<MaterialPack> materialPacks = ItemSetBuilder.materialPacks;
        private ZNetView m_zview;
        /// <summary>
        /// face, body and fur are reassigned in setupFurRandomizerForMonster. For several creatures
        /// two or all three end up as the same renderer.
        /// </summary>
        public SkinnedMeshRenderer face;
        public SkinnedMeshRenderer body;
        public SkinnedMeshRenderer fur;
        private MonsterAI m_monsterAI;
        private Humanoid m_humanoid;
        /// <summary>
        /// Only this creature's packs, in shared-list order; the index stored in the ZDO points
        /// into this list.
        /// </summary>
        public List<MaterialPack> m_materials;
        private string skinName;
        private MaterialPack m_materialPack;

        private void Awake()
        {
            // Unlisted objects stop here and keep the prefab's own materials.
            if (validatePrefab() == false)
            {
                Debug.LogWarning("I should not  be randomized: " + gameObject.name);
                return;
            }

            // Only a warning; setup still continues.
            if (modResourceLoader.drakeBody_DarkBlue == null)
            {
                Debug.LogWarning("Nothing loaded");
            }

            // m_zview and its ZDO are used below without null checks, so the object needs a
            // ZNetView with a live ZDO.
            m_zview = GetComponent<ZNetView>();
            m_monsterAI = GetComponent<MonsterAI>();
            m_humanoid = GetComponent<Humanoid>();
            bool setUpDone = setupFurRandomizerForMonster();
            if (!setUpDone)
            {
                return;
            }

            if (m_materials.Count == 0)
            {
                Debug.LogWarning("Material list is empty");
                return;
            }

            // False on a fresh object, so a new set is rolled. Once PickRandomSet has run it is
            // true, so the stored index is reused.
            bool setBool = m_zview.m_zdo.GetBool("furRandomizerSetActive", false);
            PickRandomSet(setBool);
        }

        private bool validatePrefab()
        {
            // Compared after editZnetName, exactly and case-sensitively.
            var mobList = new[] { "Wolf", "Lox", "Serpent", "Neck", "Hatchling","Hare"};

            var name = gameObject.name;
            
            name = editZnetName(name);

            return mobList.Contains(name);
        }


        /// <summary>
        /// Strips "(Clone)", cuts at the first remaining "(" and trims. For example, "Lox(Clone)"
        /// gives "Lox" and "Lox (1)" gives "Lox".
        /// </summary>
        private string editZnetName(string name)
        {
            name = name.Replace("(Clone)" , "");
            var start = name.IndexOf("(", StringComparison.Ordinal);
            if (start >= 0) name = name.Substring(0, start);
            return name.Trim();
        }

        private void PickRandomSet(bool chosen = false)
        {
            // -1 means no stored choice. When chosen is true, GetInt's default of 0 makes a
            // missing key select the first pack rather than a new roll.
            int setMaterial = -1;
            
            if (chosen)
            {
                setMaterial = m_zview.m_zdo.GetInt("furRandomizerSet", 0);
            }
            
            if (setMaterial== -1)
            {
                // Integer Random.Range excludes the upper bound, so with 5 packs the result is 0
                // to 4.
                setMaterial= UnityEngine.Random.Range(0, m_materials.Count);
                // The index is saved before use, and the active flag set below makes the next
                // Awake on this ZDO reuse it.
                m_zview.m_zdo.Set("furRandomizerSet",setMaterial);
            }
            
            
            // A stored index must still fall inside m_materials. It only stays valid while this
            // creature's pack list keeps the same order and length.
            MaterialPack materialPack = m_materials[setMaterial];
            skinName = materialPack.skin;
            m_materialPack = materialPack;
            m_zview.m_zdo.Set("furRandomizerSetActive",true);
            setSkin(materialPack);
        }

        private void setSkin(MaterialPack materialPack)
        {
            // Uses the cleaned name, so clones and numbered copies get the same layout as the base
            // creature.
            String name = gameObject.name;
            name = editZnetName(name);
            
            switch (name)
            {
                case "Lox":
                    // For Lox, face and body are the same "Body" renderer. Its slot 0 gets the
                    // body material and shared slot 1 gets the face material, so it needs at least
                    // two slots. Furr1 gets body2. Every write uses a new Material copied from the
                    // pack asset.
                    var faceMaterials = face.materials;
                    faceMaterials[0] = new Material(materialPack.body);
                    face.materials = faceMaterials;
                    var bodyMaterials = body.materials;
                    bodyMaterials[0] = new Material(materialPack.body);
                    body.materials = bodyMaterials;
                    var furMaterials = fur.materials;
                    furMaterials[0] = new Material(materialPack.body2);
                    fur.materials = furMaterials;
                    var faceSharedMaterials = face.sharedMaterials;
                    faceSharedMaterials[1] = new Material(materialPack.face);
                    face.sharedMaterials = faceSharedMaterials;
                    var bodySharedMaterials = body.sharedMaterials;
                    bodySharedMaterials[0] = new Material(materialPack.body);
                    body.sharedMaterials = bodySharedMaterials;
                    var furSharedMaterials = fur.sharedMaterials;
                    furSharedMaterials[0] = new Material(materialPack.body2);
                    fur.sharedMaterials = furSharedMaterials;
                    break;
                case "Hare":
                case "Serpent":
                case "Neck":
                case "Wolf":
                    // These creatures use one renderer and get the pack's face material; their
                    // packs hold the same asset in all three slots.
                    body.sharedMaterial = new Material(materialPack.face);
                    body.material = new Material(materialPack.face);
                    break;
                case "Hatchling":
                    // One array, read from the face renderer with slot 0 swapped for a body copy,
                    // is written to all three renderers, so they end up with the same material
                    // list.
                    var materials = face.materials;
                    materials[0] = new Material(materialPack.body);
                    face.materials = materials;
                    body.materials = materials;
                    fur.materials = materials;
                    face.sharedMaterials = materials;
                    body.sharedMaterials = materials;
                    fur.sharedMaterials = materials;
                    break;
            }
        }



        /// <summary>
        /// Appends one pack per creature and skin to the shared list, and each call appends again.
        /// Every creature except Lox uses one material for all three slots.
        /// </summary>
        private void createMaterialPacks()
        {

            //LOX
            buildPack(modResourceLoader.loxFace_Default, modResourceLoader.loxtBody_Default, modResourceLoader.loxFur_Default, "Lox", "Default");

            buildPack(modResourceLoader.loxFace_Albino, modResourceLoader.loxtBody_Albino, modResourceLoader.loxFur_Albino, "Lox", "Albino");
            buildPack(modResourceLoader.loxFace_Black, modResourceLoader.loxtBody_Black, modResourceLoader.loxFur_Black, "Lox", "Black");
            buildPack(modResourceLoader.loxFace_Blond, modResourceLoader.loxtBody_Blond, modResourceLoader.loxFur_Blond, "Lox", "Blond");
            buildPack(modResourceLoader.loxFace_DarkBrown, modResourceLoader.loxtBody_DarkBrown, modResourceLoader.loxFur_DarkBrown, "Lox", "Brown");
            buildPack(modResourceLoader.loxFace_Ginger, modResourceLoader.loxtBody_Ginger, modResourceLoader.loxFur_Ginger, "Lox", "Ginger");

            //Wolf
            buildPack(modResourceLoader.wolfBody_Default, modResourceLoader.wolfBody_Default, modResourceLoader.wolfBody_Default, "Wolf", "Default");

            buildPack(modResourceLoader.wolfBody_Albino, modResourceLoader.wolfBody_Albino, modResourceLoader.wolfBody_Albino, "Wolf", "Albino");
            buildPack(modResourceLoader.wolfBody_Black, modResourceLoader.wolfBody_Black, modResourceLoader.wolfBody_Black, "Wolf", "Black");
            buildPack(modResourceLoader.wolfBody_DarkBrown, modResourceLoader.wolfBody_DarkBrown, modResourceLoader.wolfBody_DarkBrown, "Wolf", "Brown");
            buildPack(modResourceLoader.wolfBody_Grey, modResourceLoader.wolfBody_Grey, modResourceLoader.wolfBody_Grey, "Wolf", "Grey");

            //Neck
            buildPack(modResourceLoader.neckBody_Default, modResourceLoader.neckBody_Default, modResourceLoader.neckBody_Default, "Neck", "Default");

            buildPack(modResourceLoader.neckBody_Albino, modResourceLoader.neckBody_Albino, modResourceLoader.neckBody_Albino, "Neck", "Albino");
            buildPack(modResourceLoader.neckBody_DarkBlue, modResourceLoader.neckBody_DarkBlue, modResourceLoader.neckBody_DarkBlue, "Neck", "Dark");
            buildPack(modResourceLoader.neckBody_DarkGreen, modResourceLoader.neckBody_DarkGreen, modResourceLoader.neckBody_DarkGreen, "Neck", "Green");
            buildPack(modResourceLoader.neckBody_Blue, modResourceLoader.neckBody_Blue, modResourceLoader.neckBody_Blue, "Neck", "Blue");

            //Hare
            buildPack(modResourceLoader.hareBody_Default, modResourceLoader.hareBody_Default, modResourceLoader.hareBody_Default, "Hare", "Default");

            buildPack(modResourceLoader.hareBody_Albino, modResourceLoader.hareBody_Albino, modResourceLoader.hareBody_Albino, "Hare", "Albino");
            buildPack(modResourceLoader.hareBody_Black, modResourceLoader.hareBody_Black, modResourceLoader.hareBody_Black, "Hare", "Black");
            buildPack(modResourceLoader.hareBody_DarkBlue, modResourceLoader.hareBody_DarkBlue, modResourceLoader.hareBody_DarkBlue, "Hare", "Blue");
            buildPack(modResourceLoader.hareBody_Ginger, modResourceLoader.hareBody_Ginger, modResourceLoader.hareBody_Ginger, "Hare", "Ginger");

            //Drakey
            buildPack(modResourceLoader.drakeBody_Default, modResourceLoader.drakeBody_Default, modResourceLoader.drakeBody_Default, "Hatchling", "Default");

            buildPack(modResourceLoader.drakeBody_Red, modResourceLoader.drakeBody_Red, modResourceLoader.drakeBody_Red, "Hatchling", "Albino");
            buildPack(modResourceLoader.drakeBody_DarkBlue, modResourceLoader.drakeBody_DarkBlue, modResourceLoader.drakeBody_DarkBlue, "Hatchling", "Blue");
            buildPack(modResourceLoader.drakeBody_IceBlue, modResourceLoader.drakeBody_IceBlue, modResourceLoader.drakeBody_IceBlue, "Hatchling", "Ice");
            buildPack(modResourceLoader.drakeBody_Purple, modResourceLoader.drakeBody_Purple, modResourceLoader.drakeBody_Purple, "Hatchling", "Purple");

            //Serpent
            buildPack(modResourceLoader.serpentBody_Default, modResourceLoader.serpentBody_Default, modResourceLoader.serpentBody_Default, "Serpent", "Default");

            buildPack(modResourceLoader.serpentBody_Albino, modResourceLoader.serpentBody_Albino, modResourceLoader.serpentBody_Albino, "Serpent", "Albino");
            buildPack(modResourceLoader.serpentBody_Black, modResourceLoader.serpentBody_Black, modResourceLoader.serpentBody_Black, "Serpent", "Black");
            buildPack(modResourceLoader.serpentBody_Blue, modResourceLoader.serpentBody_Blue, modResourceLoader.serpentBody_Blue, "Serpent", "Blue");
            buildPack(modResourceLoader.serpentBody_Green, modResourceLoader.serpentBody_Green, modResourceLoader.serpentBody_Green, "Serpent", "Green");
            buildPack(modResourceLoader.serpentBody_Red, modResourceLoader.serpentBody_Red, modResourceLoader.serpentBody_Red, "Serpent", "Red");
        }
        
        /// <summary>
        /// Argument order is face, body, body2, creature name, skin label.
        /// </summary>
        private void buildPack(Material face, Material body, Material body2, string name,string skin)
        {
            materialPacks.Add(new MaterialPack(face, body, body2, name, skin));
        }
        

        private bool setupFurRandomizerForMonster()
        {
            String name = gameObject.name;
            name = editZnetName(name);


            // The pack's animal label must equal a name from validatePrefab's list exactly, or the
            // filtered list is empty and Awake stops.
            m_materials = materialPacks.FindAll(x => x.animal == name);

            switch (name)
            {
                case "Lox":
                    // Inactive children are searched too. The child named "Body" serves as face
                    // and body, and "Furr1" as fur; if several children match, the last one wins.
                    var components1 = gameObject.GetComponentsInChildren<Transform>(true);
                    foreach (Transform component in components1)
                    {
                        if(component.gameObject.name=="Body"&& component.gameObject.GetComponent<SkinnedMeshRenderer>())
                        {
                            face = component.GetComponent<SkinnedMeshRenderer>();
                            body = component.GetComponent<SkinnedMeshRenderer>();
                        }
                        if(component.gameObject.name=="Furr1"&& component.gameObject.GetComponent<SkinnedMeshRenderer>())
                        {
                            fur = component.GetComponent<SkinnedMeshRenderer>();
                        }
                    }
                    break;
                case "Hatchling":
                    // The body is the child named "Hatchling" and fur is "Hatchling.001". Face is
                    // the first active SkinnedMeshRenderer found on the object or its children.
                    var components2 = gameObject.GetComponentsInChildren<Transform>(true);
                    foreach (Transform component in components2)
                    {
                        if(component.gameObject.name=="Hatchling"&& component.gameObject.GetComponent<SkinnedMeshRenderer>())
                        {
                            body = component.GetComponent<SkinnedMeshRenderer>();
                            face = gameObject.GetComponentInChildren<SkinnedMeshRenderer>();
                        }
                        if(component.gameObject.name=="Hatchling.001"&& component.gameObject.GetComponent<SkinnedMeshRenderer>())
                        {
                            fur = component.GetComponent<SkinnedMeshRenderer>();
                        }
                    }
                    break;
                case "Neck":
                    var components3 = gameObject.GetComponentsInChildren<Transform>(true);
                    foreach (Transform component in components3)
                    {
                        if(component.gameObject.name=="Body"&& component.GetComponent<SkinnedMeshRenderer>())
                        {
                            face = component.GetComponent<SkinnedMeshRenderer>();
                            body = component.GetComponent<SkinnedMeshRenderer>();
                            fur = component.GetComponent<SkinnedMeshRenderer>();
                        }
                    }
                    break;
                case "Serpent":
                case "Wolf":
                case "Hare":
                     // All three slots take the first SkinnedMeshRenderer found, inactive ones
                     // included.
                     face = gameObject.GetComponentInChildren<SkinnedMeshRenderer>(true);
                     body = gameObject.GetComponentInChildren<SkinnedMeshRenderer>(true);
                     fur = gameObject.GetComponentInChildren<SkinnedMeshRenderer>(true);
                        break;
            }
            
            // Any missing renderer makes Awake stop before a set is picked, so nothing is written
            // to the ZDO.
            if (face == null||body==null||fur==null)
            {
                Debug.LogWarning("Couldnt find renderers!");
                return false;
            }
            return true;
           
        }
    }
}
