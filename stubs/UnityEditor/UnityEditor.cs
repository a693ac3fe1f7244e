// Stand-in for the game engine's editor (UnityEditor): just what src/CBAssetEditor.cs uses.
using System.Collections.Generic;
using System.IO;

namespace UnityEditor
{
	public enum BuildTarget { StandaloneWindows, iPhone, Android }

	public static class PlayerSettings
	{
		public static bool statusBarHidden;
	}

	public static class EditorUtility
	{
		// Logs the dialog and answers as if its one button were pressed.
		public static bool DisplayDialog(string title, string message, string ok)
		{
			UnityEngine.Debug.Log(title + ": " + message + " [" + ok + "]");
			return true;
		}
	}
}

namespace UnityEditor.Callbacks
{
	public class PostProcessBuildAttribute : System.Attribute
	{
		public PostProcessBuildAttribute(int callbackOrder) { }
	}
}

namespace UnityEditor.XCodeEditor
{
	// The exported Xcode project file. Xcode is not rebuilt, so the file is kept as plain lines.
	public class XCProject
	{
		readonly string file;
		readonly List<string> lines = new List<string>();

		public XCProject(string path)
		{
			file = Path.Combine(path, "Unity-iPhone.xcodeproj", "project.pbxproj");
			if (File.Exists(file)) lines.AddRange(File.ReadAllLines(file));
		}

		public void Add(string line) { if (!lines.Contains(line)) lines.Add(line); }

		public void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, lines);
		}
	}
}
