// Stand-in for Unity's UnityEngine.Resources. Prefabs and other engine assets are not part of the repo:
// - a GameObject (or untyped) load gives a blank prefab named after the path's last part, carrying the
//   script of that class name when a loaded assembly has one (global namespace); the prefab is not in the
//   scene, so its scripts get no message until Instantiate puts a copy there; loads of one path give the
//   same prefab;
// - a TextAsset load reads Resources/<path> beside the build (.txt, .xml, .csv, .json), else null;
// - Texture/Texture2D/AudioClip/Font/AnimationClip loads give a blank placeholder of that name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		private static readonly string[] s_textExtensions = { ".txt", ".xml", ".csv", ".json" };
		private static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
			{
				return null;
			}
			string key = systemTypeInstance.FullName + ":" + path;
			Object found;
			if (s_loaded.TryGetValue(key, out found) && Object.IsAlive(found))
			{
				return found;
			}
			found = Make(path, systemTypeInstance);
			if (found != null)
			{
				s_loaded[key] = found;
			}
			return found;
		}

		private static Object Make(string path, Type type)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(TextAsset))
			{
				string text = ReadText(path);
				return text == null ? null : new TextAsset(text) { name = name };
			}
			if (type == typeof(GameObject) || type == typeof(Object))
			{
				return MakePrefab(name);
			}
			if (type == typeof(Texture))
			{
				type = typeof(Texture2D);
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
			{
				Object asset = (Object)Activator.CreateInstance(type);
				asset.name = name;
				return asset;
			}
			return null;
		}

		private static string ReadText(string path)
		{
			string baseName = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			foreach (string ext in s_textExtensions)
			{
				if (File.Exists(baseName + ext))
				{
					return File.ReadAllText(baseName + ext);
				}
			}
			return null;
		}

		private static GameObject MakePrefab(string name)
		{
			GameObject prefab = Scene.MakeBlank(name);
			Type script = FindScript(name);
			if (script != null)
			{
				prefab.AddComponent(script);
			}
			return prefab;
		}

		private static readonly Dictionary<string, Type> s_scripts = new Dictionary<string, Type>();

		/// <summary>The MonoBehaviour class of that name in the global namespace of any loaded assembly.</summary>
		internal static Type FindScript(string name)
		{
			Type found;
			if (s_scripts.TryGetValue(name, out found))
			{
				return found;
			}
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (asm.IsDynamic)
				{
					continue;
				}
				Type t = asm.GetType(name, false);
				if (t != null && typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters)
				{
					found = t;
					break;
				}
			}
			if (found != null)
			{
				s_scripts[name] = found;
			}
			return found;
		}

		internal static void Reset()
		{
			s_loaded.Clear();
		}
	}
}
