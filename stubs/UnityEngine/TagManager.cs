// Part of the Unity engine stand-in (Unity's own settings file, no Unity type): reads the tags and the 32
// layer names from ProjectSettings/TagManager.asset beside the build, as Unity writes it (YAML, "tags:" and
// "layers:" lists). The built-in tags the code names (Untagged, MainCamera) are always defined.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	internal static class TagManager
	{
		private static readonly string[] s_builtinTags = { "Untagged", "MainCamera" };
		private static List<string> s_tags;
		private static List<string> s_layers;

		internal static List<string> Tags
		{
			get { Load(); return s_tags; }
		}

		internal static List<string> Layers
		{
			get { Load(); return s_layers; }
		}

		private static void Load()
		{
			if (s_tags != null)
			{
				return;
			}
			List<string> tags = new List<string>(s_builtinTags);
			List<string> layers = new List<string>();
			string path = Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset");
			if (File.Exists(path))
			{
				List<string> into = null;
				foreach (string raw in File.ReadAllLines(path))
				{
					string line = raw.TrimEnd();
					string trimmed = line.Trim();
					if (trimmed == "tags:")
					{
						into = tags;
					}
					else if (trimmed == "layers:")
					{
						into = layers;
					}
					else if (trimmed.StartsWith("- ") || trimmed == "-")
					{
						if (into != null)
						{
							into.Add(trimmed.Length > 1 ? trimmed.Substring(2).Trim() : "");
						}
					}
					else
					{
						into = null;
					}
				}
			}
			else
			{
				Debug.LogWarning("ProjectSettings/TagManager.asset not found beside the build: only built-in tags, no layer names");
			}
			while (layers.Count < 32)
			{
				layers.Add("");
			}
			s_layers = layers;
			s_tags = tags;
		}
	}
}
