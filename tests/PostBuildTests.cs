/*
 * Builds a throwaway Assets folder with a plugin source and a signature plist, plus an export
 * folder with an Info.plist that shows the status bar. It runs the post-build step for Android,
 * expecting nothing to change, then for iOS, expecting copied files, a hidden status bar and a
 * generated project file.
 */
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

public class PostBuildTests {

	const string Plist = "<?xml version=\"1.0\"?>\n<plist version=\"1.0\">\n<dict>\n\t<key>UIStatusBarHidden</key>\n\t<false/>\n</dict>\n</plist>\n";

	static string[] Files(string dir) {
		// Pairing each path with its text and sorting makes two snapshots equal only when the same
		// files hold the same contents, whatever order the listing returns.
		return Directory.GetFiles (dir, "*", SearchOption.AllDirectories).Select (f => f + "=" + File.ReadAllText (f)).OrderBy (f => f).ToArray ();
	}

	[Fact]
	public void IosExportGetsThePluginFilesTheHiddenStatusBarAndTheFrameworks() {
		string root = Directory.CreateTempSubdirectory ().FullName, export = Path.Combine (root, "export");
		Application.dataPath = Path.Combine (root, "Assets");
		Directory.CreateDirectory (Path.Combine (Application.dataPath, "ChartboostSDK", "CBPlugin", "iOS"));
		File.WriteAllText (Path.Combine (Application.dataPath, "ChartboostSDK", "CBPlugin", "iOS", "CBPlugin.m"), "plugin");
		File.WriteAllText (Path.Combine (Application.dataPath, "ChartboostSDK", "CodeSignature.plist"), "signature");
		Directory.CreateDirectory (export);
		File.WriteAllText (Path.Combine (export, "Info.plist"), Plist);

		// Starting from false means the later true assertion proves the iOS run set it.
		PlayerSettings.statusBarHidden = false;
		string[] before = Files (export);
		CBAssetEditor.OnPostprocessBuild (BuildTarget.Android, export);
		Assert.Equal (before, Files (export));
		Assert.False (PlayerSettings.statusBarHidden);

		CBAssetEditor.OnPostprocessBuild (BuildTarget.iPhone, export);
		Assert.True (PlayerSettings.statusBarHidden);
		Assert.Equal ("plugin", File.ReadAllText (Path.Combine (export, "Libraries", "ChartboostSDK", "CBPlugin", "iOS", "CBPlugin.m")));
		Assert.Equal ("signature", File.ReadAllText (Path.Combine (export, "CodeSignature.plist")));
		Assert.Contains ("<key>UIStatusBarHidden</key>\n\t<true/>", File.ReadAllText (Path.Combine (export, "Info.plist")));
		string[] project = File.ReadAllLines (Path.Combine (export, "Unity-iPhone.xcodeproj", "project.pbxproj"));
		// Compares the exact lines, so any extra, missing or reordered entry fails.
		Assert.Equal (new[] { "framework Twitter.framework", "framework Security.framework", "file Libraries/ChartboostSDK/CBPlugin/iOS/CBPlugin.m" }, project);
		Directory.Delete (root, true);
	}
}
