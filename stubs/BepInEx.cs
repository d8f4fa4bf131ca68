// Stand-in for the BepInEx plug-in loader (namespace BepInEx): the plug-in attribute and base class
// that NorleLix uses. Not BepInEx's code; example/ does the loader's part of starting a plug-in.
using System;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
            this.GUID = GUID;
            this.Name = Name;
            this.Version = Version;
        }

        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour
    {
    }
}
