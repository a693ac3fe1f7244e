// Stand-in for the Chartboost SDK's iOS build helpers: plain file work on the exported Xcode
// folder. Xcode is a host program and is not rebuilt.
using System.IO;
using System.Text.RegularExpressions;
using UnityEditor.XCodeEditor;
using UnityEngine;

namespace ChartboostSDK
{
	public static class CodeSignatureHelper
	{
		// The code-signature check needs the Security framework linked.
		public static bool CBSecurityFramework = true;

		// Copies the SDK's code-signature file into the export; true when it was not there yet.
		public static bool CopyCodeSignatureFileTo(string path)
		{
			string source = Path.Combine(Application.dataPath, "ChartboostSDK", "CodeSignature.plist");
			string target = Path.Combine(path, "CodeSignature.plist");
			if (!File.Exists(source) || File.Exists(target)) return false;
			File.Copy(source, target);
			return true;
		}
	}

	public static class CBAssetHelper
	{
		// Copies the plugin files into targetRoot; true when any of them was new.
		public static bool CopyAssetTo(string targetRoot)
		{
			string source = Path.Combine(Application.dataPath, "ChartboostSDK", "CBPlugin");
			bool added = false;
			if (!Directory.Exists(source)) return false;
			foreach (string file in Directory.GetFiles(source, "*", SearchOption.AllDirectories))
			{
				string target = Path.Combine(targetRoot, Path.GetRelativePath(source, file));
				added = added || !File.Exists(target);
				Directory.CreateDirectory(Path.GetDirectoryName(target));
				File.Copy(file, target, true);
			}
			return added;
		}
	}

	public class CBPostProcessHelper
	{
		public const int ShouldLinkQuartzCoreBit = 1, ShouldLinkAdSupportBit = 2, ShouldLinkStoreKitBit = 4,
			ShouldLinkMessageUIBit = 8, ShouldLinkTwitterBit = 16, ShouldLinkSecurityBit = 32;
		static readonly string[] frameworks = { "QuartzCore", "AdSupport", "StoreKit", "MessageUI", "Twitter", "Security" };
		static CBPostProcessHelper instance;

		public static CBPostProcessHelper getInstance() { return instance ?? (instance = new CBPostProcessHelper()); }

		// Hides the status bar in the export's Info.plist; true when there was no Info.plist to update.
		public bool updateXCodePlist(string path)
		{
			string file = Path.Combine(path, "Info.plist");
			if (!File.Exists(file)) return true;
			string text = File.ReadAllText(file), entry = "<key>UIStatusBarHidden</key>\n\t<true/>";
			Regex setting = new Regex(@"<key>UIStatusBarHidden</key>\s*<(true|false)\s*/>");
			text = setting.IsMatch(text) ? setting.Replace(text, entry) : text.Insert(text.LastIndexOf("</dict>"), entry + "\n");
			File.WriteAllText(file, text);
			return false;
		}

		public void updateXCodeProject(string path, int flags)
		{
			XCProject project = new XCProject(path);
			for (int i = 0; i < frameworks.Length; i++)
				if ((flags & (1 << i)) != 0) project.Add("framework " + frameworks[i] + ".framework");
			project.Save();
		}

		public void updatePBXtoSDK(string path, string dataPath)
		{
			XCProject project = new XCProject(path);
			if (Directory.Exists(dataPath))
				foreach (string file in Directory.GetFiles(dataPath, "*", SearchOption.AllDirectories))
					project.Add("file Libraries/ChartboostSDK/CBPlugin/" + Path.GetRelativePath(dataPath, file).Replace('\\', '/'));
			project.Save();
		}
	}
}
