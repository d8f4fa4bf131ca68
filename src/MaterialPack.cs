/*
 * One creature skin: three materials, the creature name FurRandomizer matches exactly, and a skin
 * label; Lox puts body2 on its fur.
 */
using UnityEngine;

namespace NorleLix
{
    [System.Serializable]
    public class MaterialPack
    {
        public Material face;
        public Material body;
        public Material body2;
        public string animal;
        public string skin;
    
    
        public MaterialPack(Material face, Material body, Material body2,string monsterName, string skinName)
        {
            animal = monsterName;
            this.face = face;
            this.body = body;
            this.body2 = body2;
            skin = skinName;
        }
    }
}
