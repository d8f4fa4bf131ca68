/*
 * Makes chosen building prefabs primary targets and sets every piece's chop, pickaxe and fire
 * resistance from its material. changePieceTargeting keeps only objects that carry WearNTear. For
 * each one it sets Piece.m_primaryTarget from the name list and from shouldBePrimaryTarget, then
 * calls setResistances. setResistances fills each damage field from a material switch that falls
 * back to Normal.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace NorleLix
{
    public class BuildPieceTargeting
    {
        /// <summary>
        /// Entries are compared with Contains against the unmodified GameObject name, so an entry
        /// without a "(Clone)" suffix does not match a cloned object.
        /// </summary>
        private static string[] names = { };
        /// <summary>
        /// Works on the passed objects in place. The flag is only ever set to true, so a piece
        /// matching neither test keeps its existing m_primaryTarget.
        /// </summary>
        public void changePieceTargeting(List<GameObject> gameObjects)
        {
            var filteredList = gameObjects.FindAll(x => x.GetComponent<WearNTear>() != null);




            foreach (var gameObj in filteredList)
            {
                var piece=gameObj.GetComponent<Piece>();
                
                // Both targeting checks need a Piece, but an object with WearNTear and no Piece
                // still gets its resistances rewritten.
                if (piece != null&&names.Contains(gameObj.name))
                {
                    piece.m_primaryTarget = true;
                }
                if (piece != null&&shouldBePrimaryTarget(gameObj))
                {
                    piece.m_primaryTarget = true;
                }
                setResistances(gameObj);
            }
        }

        /// <summary>
        /// The checks run in order, so an object with both a Door and a Container returns true.
        /// </summary>
        private bool shouldBePrimaryTarget(GameObject gameObject)
        {
            if (gameObject.GetComponent<Door>() != null)
            {
                return true;
            }

            if (gameObject.GetComponent<CraftingStation>() != null)
            {
                return true;
            }
            if (gameObject.GetComponent<StationExtension>() != null)
            {
                return true;
            }
            if (gameObject.GetComponent<Container>() != null)
            {
                return false;
            }

            return false;
        }

        private void setResistances(GameObject gameObject)
        {
            WearNTear wearNTear = gameObject.GetComponent<WearNTear>();
            if (wearNTear != null)
            {
                // All three fields are overwritten, so earlier chop, pickaxe and fire values on
                // the prefab are lost.
                wearNTear.m_damages.m_chop=setChopDamageResistance(wearNTear);
                wearNTear.m_damages.m_pickaxe=setPickaxeDamageResistance(wearNTear);
                wearNTear.m_damages.m_fire=setFireDamageResistance(wearNTear);
            }
        }
        
        /// <summary>
        /// For example, a Stone piece ends up Resistant to chop, VeryWeak to pickaxe and
        /// VeryResistant to fire. Unlisted material types get Normal in all three methods.
        /// </summary>
        private HitData.DamageModifier setChopDamageResistance(WearNTear wearNTear)
        {
            switch (wearNTear.m_materialType)
            {
                case WearNTear.MaterialType.Wood:
                    return HitData.DamageModifier.VeryWeak;
                case WearNTear.MaterialType.Stone:
                    return HitData.DamageModifier.Resistant;
                case WearNTear.MaterialType.Iron:
                    return HitData.DamageModifier.VeryResistant;
                case WearNTear.MaterialType.HardWood:
                    return HitData.DamageModifier.Weak;
            }

            return HitData.DamageModifier.Normal;
        }
        
        private HitData.DamageModifier setPickaxeDamageResistance(WearNTear wearNTear)
        {
            switch (wearNTear.m_materialType)
            {
                case WearNTear.MaterialType.Wood:
                    return HitData.DamageModifier.Normal;
                case WearNTear.MaterialType.Stone:
                    return HitData.DamageModifier.VeryWeak;
                case WearNTear.MaterialType.Iron:
                    return HitData.DamageModifier.Weak;
                case WearNTear.MaterialType.HardWood:
                    return HitData.DamageModifier.Resistant;
            }

            return HitData.DamageModifier.Normal;
        }
        private HitData.DamageModifier setFireDamageResistance(WearNTear wearNTear)
        {
            switch (wearNTear.m_materialType)
            {
                case WearNTear.MaterialType.Wood:
                    return HitData.DamageModifier.VeryWeak;
                case WearNTear.MaterialType.Stone:
                    return HitData.DamageModifier.VeryResistant;
                case WearNTear.MaterialType.Iron:
                    return HitData.DamageModifier.Normal;
                case WearNTear.MaterialType.HardWood:
                    return HitData.DamageModifier.Weak;
            }

            return HitData.DamageModifier.Normal;
        }
    }
}
