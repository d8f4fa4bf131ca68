/*
 * Loads material variants for six creatures. loadAssets reads an asset bundle embedded in this
 * assembly, then loads one material per creature and variant from fixed paths under
 * Assets/NorleLix/. Each material is passed with its shader name through
 * shaderReplacment.setProperValue, and the returned material is stored in a public field. Lox
 * variants have three materials each (face, body, fur); wolf, neck, hare and drake have one body
 * material for each of five variants, and the serpent has one for each of six. The fields stay
 * null until loadAssets has run.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
namespace NorleLix
{
    public class ModResourceLoader
    {
        /// <summary>
        /// The bundle stays referenced after loading, and every Create method loads from it, so it
        /// must be set before they run.
        /// </summary>
        public AssetBundle assetBundle;
        /// <summary>
        /// Every loaded material goes through this object's setProperValue together with its own
        /// shader name, and each field keeps whatever that call returns.
        /// </summary>
        public ZallaTro.ShaderReplacment shaderReplacment = new ZallaTro.ShaderReplacment();
        /// <summary>
        /// Lox materials come three per variant (face, body and fur) for the Default, Albino,
        /// Black, Blond, DarkBrown and Ginger variants, 18 fields in all.
        /// </summary>
        public Material loxFace_Default;
        public Material loxtBody_Default;
        public Material loxFur_Default;
        public Material loxFace_Albino;
        public Material loxtBody_Albino;
        public Material loxFur_Albino;
        public Material loxFace_Black;
        public Material loxtBody_Black;
        public Material loxFur_Black;
        public Material loxFace_Blond;
        public Material loxtBody_Blond;
        public Material loxFur_Blond;
        public Material loxFace_DarkBrown;
        public Material loxtBody_DarkBrown;
        public Material loxFur_DarkBrown;
        public Material loxFace_Ginger;
        public Material loxtBody_Ginger;
        public Material loxFur_Ginger;
        /// <summary>
        /// The other creatures get one body material per variant: wolf, neck, hare and drake have
        /// five variants each, and the serpent has six.
        /// </summary>
        public Material wolfBody_Default;
        public Material wolfBody_Albino;
        public Material wolfBody_Black;
        public Material wolfBody_DarkBrown;
        public Material wolfBody_Grey;
        public Material neckBody_Default;
        public Material neckBody_Albino;
        public Material neckBody_Blue;
        public Material neckBody_DarkBlue;
        public Material neckBody_DarkGreen;
        public Material hareBody_Default;
        public Material hareBody_Albino;
        public Material hareBody_Black;
        public Material hareBody_DarkBlue;
        public Material hareBody_Ginger;
        public Material drakeBody_Default;
        public Material drakeBody_DarkBlue;
        public Material drakeBody_IceBlue;
        public Material drakeBody_Purple;
        public Material drakeBody_Red;
        public Material serpentBody_Default;
        public Material serpentBody_Albino;
        public Material serpentBody_Black;
        public Material serpentBody_Blue;
        public Material serpentBody_Green;
        public Material serpentBody_Red;

        /// <summary>
        /// The bundle is loaded first because every Create method reads assetBundle. The Create
        /// methods then run in a fixed order, and an exception in one stops all the ones after it.
        /// </summary>
        public void loadAssets()
        {
            assetBundle = GetAssetBundleFromResources("furrandomizer");
            // Every asset path is this prefix plus creature folder, variant folder and file name,
            // e.g. "Assets/NorleLix/" + "Wolf/Grey/wolfMat.mat".
            String mainPath = "Assets/NorleLix/";

            // This default face is the first Lox material. CreateLoxMaterial processes it without
            // loading it again; the other Create methods load their own assets into temp.
            Material tempMaterial = assetBundle.LoadAsset<Material>(mainPath + "Lox/Default/lox_face.mat");
            CreateLoxMaterial(tempMaterial, mainPath);
            CreateWolfMaterial(tempMaterial, mainPath);
            CreateNeckMaterial(tempMaterial, mainPath);
            CreateHareMaterial(tempMaterial, mainPath);
            CreateDrakeMaterial(tempMaterial, mainPath);
            CreateSerpentMaterials(tempMaterial, mainPath);
        }

        /// <summary>
        /// Each variant folder holds the same three files, lox_face.mat, lox_body1.mat and
        /// lox_fur1.mat, loaded one after another into the reused temp. Every path must exist,
        /// because a null result makes temp.shader throw and the remaining loads never happen.
        /// </summary>
        private void CreateLoxMaterial(Material temp, String mainPath)
        {
            loxFace_Default = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Default/lox_body1.mat");
            loxtBody_Default = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Default/lox_fur1.mat");
            loxFur_Default = shaderReplacment.setProperValue(temp, temp.shader.name);

            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Albino/lox_face.mat");
            loxFace_Albino = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Albino/lox_body1.mat");
            loxtBody_Albino = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Albino/lox_fur1.mat");
            loxFur_Albino = shaderReplacment.setProperValue(temp, temp.shader.name);

            // Each variant repeats the face, body, fur order, so the three fields of one variant
            // are filled together.
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Black/lox_face.mat");
            loxFace_Black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Black/lox_body1.mat");
            loxtBody_Black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Black/lox_fur1.mat");
            loxFur_Black = shaderReplacment.setProperValue(temp, temp.shader.name);

            // The folder is named Blonde while the matching fields end in _Blond.
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Blonde/lox_face.mat");
            loxFace_Blond = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Blonde/lox_body1.mat");
            loxtBody_Blond = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Blonde/lox_fur1.mat");
            loxFur_Blond = shaderReplacment.setProperValue(temp, temp.shader.name);

            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/DarkBrown/lox_face.mat");
            loxFace_DarkBrown = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/DarkBrown/lox_body1.mat");
            loxtBody_DarkBrown = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/DarkBrown/lox_fur1.mat");
            loxFur_DarkBrown = shaderReplacment.setProperValue(temp, temp.shader.name);

            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Ginger/lox_face.mat");
            loxFace_Ginger = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Ginger/lox_body1.mat");
            loxtBody_Ginger = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Lox/Ginger/lox_fur1.mat");
            loxFur_Ginger = shaderReplacment.setProperValue(temp, temp.shader.name);
        }
        /// <summary>
        /// Loads wolfMat.mat from the Default, Albino, Black, DarkBrown and Grey folders, giving
        /// one body material per variant.
        /// </summary>
        private void CreateWolfMaterial(Material temp, String mainPath)
        {
            temp = assetBundle.LoadAsset<Material>(mainPath + "Wolf/Default/wolfMat.mat");
            wolfBody_Default = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Wolf/Albino/wolfMat.mat");
            wolfBody_Albino = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Wolf/Black/wolfMat.mat");
            wolfBody_Black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Wolf/DarkBrown/wolfMat.mat");
            wolfBody_DarkBrown = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Wolf/Grey/wolfMat.mat");
            wolfBody_Grey = shaderReplacment.setProperValue(temp, temp.shader.name);
    }

        /// <summary>
        /// Loads neck1.mat from the Default, Albino, Blue, DarkBlue and DarkGreen folders into the
        /// matching neckBody fields.
        /// </summary>
        private void CreateNeckMaterial(Material temp, String mainPath)
        {
            temp = assetBundle.LoadAsset<Material>(mainPath + "Neck/Default/neck1.mat");
            neckBody_Default = shaderReplacment.setProperValue(temp, temp.shader.name);            
            temp = assetBundle.LoadAsset<Material>(mainPath + "Neck/Albino/neck1.mat");
            neckBody_Albino = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Neck/Blue/neck1.mat");
            neckBody_Blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Neck/DarkBlue/neck1.mat");
            neckBody_DarkBlue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Neck/DarkGreen/neck1.mat");
            neckBody_DarkGreen = shaderReplacment.setProperValue(temp, temp.shader.name);
        }

        /// <summary>
        /// Loads Hare_mat1.mat from the Default, Albino, Black, DarkBlue and Ginger folders into
        /// the matching hareBody fields.
        /// </summary>
        private void CreateHareMaterial(Material temp, String mainPath)
        {
            temp = assetBundle.LoadAsset<Material>(mainPath + "Hare/Default/Hare_mat1.mat");
            hareBody_Default = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Hare/Albino/Hare_mat1.mat");
            hareBody_Albino = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Hare/Black/Hare_mat1.mat");
            hareBody_Black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Hare/DarkBlue/Hare_mat1.mat");
            hareBody_DarkBlue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Hare/Ginger/Hare_mat1.mat");
            hareBody_Ginger = shaderReplacment.setProperValue(temp, temp.shader.name);
        }
        /// <summary>
        /// The Drake folder holds Hatchling_mountain_mat1.mat for Default, DarkBlue, IceBlue,
        /// Purple and Red. The fields are named drakeBody although the file names say Hatchling.
        /// </summary>
        private void CreateDrakeMaterial(Material temp, String mainPath)
        {            
            temp = assetBundle.LoadAsset<Material>(mainPath + "Drake/Default/Hatchling_mountain_mat1.mat");
            drakeBody_Default = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Drake/DarkBlue/Hatchling_mountain_mat1.mat");
            drakeBody_DarkBlue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Drake/IceBlue/Hatchling_mountain_mat1.mat");
            drakeBody_IceBlue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Drake/Purple/Hatchling_mountain_mat1.mat");
            drakeBody_Purple = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Drake/Red/Hatchling_mountain_mat1.mat");
            drakeBody_Red = shaderReplacment.setProperValue(temp, temp.shader.name);
        }
        /// <summary>
        /// The serpent has six variants, one more than the other single-material creatures:
        /// Default, Albino, Black, Blue, Green and Red, each with SeaSerpent_mat1.mat.
        /// </summary>
        private void CreateSerpentMaterials(Material temp, String mainPath)
        {
            temp = assetBundle.LoadAsset<Material>(mainPath + "Serpent/Default/SeaSerpent_mat1.mat");
            serpentBody_Default = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Serpent/Albino/SeaSerpent_mat1.mat");
            serpentBody_Albino = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Serpent/Black/SeaSerpent_mat1.mat");
            serpentBody_Black = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Serpent/Blue/SeaSerpent_mat1.mat");
            serpentBody_Blue = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Serpent/Green/SeaSerpent_mat1.mat");
            serpentBody_Green = shaderReplacment.setProperValue(temp, temp.shader.name);
            temp = assetBundle.LoadAsset<Material>(mainPath + "Serpent/Red/SeaSerpent_mat1.mat");
            serpentBody_Red = shaderReplacment.setProperValue(temp, temp.shader.name);
        }

        /// <summary>
        /// Finds the bundle among this assembly's embedded resources by name suffix, e.g. a
        /// resource name ending in "furrandomizer". Single throws if no name, or more than one
        /// name, ends that way. The stream is disposed when the using block ends, after
        /// LoadFromStream has returned.
        /// </summary>
        private AssetBundle GetAssetBundleFromResources(string filename)
        {
            var execAssembly = Assembly.GetExecutingAssembly();

            var resourceName = execAssembly.GetManifestResourceNames().Single(str => str.EndsWith(filename));

            using (var stream = execAssembly.GetManifestResourceStream(resourceName))
            {
                return AssetBundle.LoadFromStream(stream);
            }
        }      
    }


}
