/*
 * Points materials on loaded objects at shaders found by name at runtime. ReplaceShadersInObject
 * walks every Renderer under an object and checks each shared material. When the shader name
 * contains "Brivovel", it builds a new name by swapping in "Custom" and then adjusting particle
 * families in checkNaming. It assigns the shader that Shader.Find returns; if no shader is found,
 * it logs the name and leaves the material as it was. findShadersByName separately caches
 * whichever listed shaders exist.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZallaTro;

public class ShaderReplacment
{
	public string[] shaderlist = new string[]
	{
		"Custom/AlphaParticle", "Custom/Blob", "Custom/Bonemass", "Custom/Clouds", "Custom/Creature", "Custom/Decal", "Custom/Distortion", "Custom/Flow", "Custom/FlowOpaque", "Custom/Grass",
		"Custom/GuiScroll", "Custom/Heightmap", "Custom/icon", "Custom/InteriorSide", "Custom/LitGui", "Custom/LitParticles", "Custom/mapshader", "Custom/ParticleDecal", "Custom/Piece", "Custom/Player",
		"Custom/Rug", "Custom/ShadowBlob", "Custom/SkyboxProcedural", "Custom/SkyObject", "Custom/StaticRock", "Custom/Tar", "Custom/Trilinearmap", "Custom/UI/BGBlur", "Custom/Vegetation", "Custom/Water",
		"Custom/WaterBottom", "Custom/WaterMask", "Custom/Yggdrasil", "Custom/Yggdrasil/root", "Hidden/BlitCopyHDRTonemap", "Hidden/Dof/DepthOfFieldHdr", "Hidden/Dof/DX11Dof", "Hidden/Internal-Loading", "Hidden/Internal-UIRDefaultWorld", "Hidden/SimpleClear",
		"Hidden/SunShaftsComposite", "Lux Lit Particles/ Bumped", "Lux Lit Particles/ Tess Bumped", "Particles/Standard Surface2", "Particles/Standard Unlit2", "Standard TwoSided", "ToonDeferredShading2017", "Unlit/DepthWrite", "Unlit/Lighting"
	};

	/// <summary>
	/// Filled only by findShadersByName; calling that again adds the found shaders a second time.
	/// </summary>
	public List<Shader> shaders = new List<Shader>();

	public void findShadersByName()
	{
		foreach (string name in shaderlist)
		{
			Shader shader = Shader.Find(name);
			if (shader != null)
			{
				shaders.Add(shader);
			}
		}
	}

	public void ReplaceShadersInObject(GameObject gameObject)
	{
		if (new ZNet().IsDedicated())
		{
			return;
		}
		if (gameObject == null)
		{
			return;
		}
		Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
		if (renderers == null || renderers.Length == 0)
		{
			return;
		}
		foreach (Renderer renderer in renderers)
		{
			// sharedMaterials are the shared assets, so a shader change here affects every
			// renderer that uses the same material, not just this one.
			Material[] sharedMaterials = renderer.sharedMaterials;
			if (sharedMaterials != null && sharedMaterials.Length != 0)
			{
				fixMaterial(sharedMaterials);
			}
		}
	}

	private void fixMaterial(Material[] shared)
	{
		foreach (Material material in shared)
		{
			if (material == null)
			{
				continue;
			}
			Shader shader = material.shader;
			if (shader == null)
			{
				continue;
			}
			string name = shader.name;
			if (name != "Standard")
			{
				if (name.Contains("Brivovel"))
				{
					setProperValue(material, name);
				}
			}
		}
	}

	/// <summary>
	/// Returns the same material it was given, changed only when the new name resolves.
	/// </summary>
	public Material setProperValue(Material material, string shaderName)
	{
		string name = shaderName.Replace("Brivovel", "Custom");
		name = checkNaming(name);
		Shader shader = Shader.Find(name);
		if (shader == null)
		{
			Debug.LogWarning("Shader not found " + name);
			return material;
		}
		material.shader = shader;
		return material;
	}

	/// <summary>
	/// Each check starts from the original name rather than the running result, so when several
	/// match, only the last matching branch's result is kept. Example: "Custom/Standard Unlit"
	/// becomes "Particles/Standard Unlit" and then "Particles/Standard Unlit2". A name that already
	/// ends in Unlit2 passes through Unlit22 and falls back to Unlit2. "Custom/Standard Surface2"
	/// becomes "Particles/Standard Surface".
	/// </summary>
	private string checkNaming(string name)
	{
		string text = name;
		if (name.Contains("Bumped"))
		{
			text = name.Replace("Custom", "Lux Lit Particles");
		}
		if (name.Contains("Tess Bumped"))
		{
			text = name.Replace("Custom", "Lux Lit Particles");
		}
		if (name.Contains("Standard Surface"))
		{
			text = name.Replace("Custom", "Particles");
			text = text.Replace("Standard Surface2", "Standard Surface");
		}
		if (name.Contains("Standard Unlit"))
		{
			text = name.Replace("Custom", "Particles");
			text = text.Replace("Standard Unlit", "Standard Unlit2");
			text = text.Replace("Standard Unlit22", "Standard Unlit2");
		}
		return text;
	}
}
