// Part of the stand-in for the Unity engine: LayerMask, the names of the project's layers.
using System;

namespace UnityEngine
{
	/// <summary>Names of the layers that the host defines.</summary>
	public struct LayerMask
	{
		/// <summary>The layer of that name, -1 when no layer has it.</summary>
		public static int NameToLayer(string layerName)
		{
			return layerName == null ? -1 : Array.IndexOf(Engine.s_Layers, layerName);
		}
	}
}
