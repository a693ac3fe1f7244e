#if UNITY_IOS
using UnityEngine;
using System;
using System.IO;
using UnityEditor;
using UnityEditor.Callbacks;

using UnityEditor.XCodeEditor;
using ChartboostSDK;

public class CBAssetEditor
{
#region Asset Copy and Update
	[PostProcessBuildAttribute(1)]
	public static void OnPostprocessBuild( BuildTarget target, string path )
	{
		if ( target != BuildTarget.iPhone) 
			return;

		bool assetsAdded = false;

		if(!PlayerSettings.statusBarHidden) // Statusbar should be hidden
		{
		    PlayerSettings.statusBarHidden = true;
		    UnityEditor.EditorUtility.DisplayDialog("Note", "Chartboost SDK requires that you set the status bar to hidden for all orientations. Your Xcode project will display rejection warnings until you re-export your project", "Ok");
		}

	    // Resource Configurations
		
			assetsAdded = CodeSignatureHelper.CopyCodeSignatureFileTo(path);
		
	    string targetRoot = Path.Combine(path, Path.Combine("Libraries", "ChartboostSDK/CBPlugin"));
	    assetsAdded = CBAssetHelper.CopyAssetTo(targetRoot) || assetsAdded;
		
	    if (CBPostProcessHelper.getInstance().updateXCodePlist(path))
	    {
	        Debug.Log("chartboost: Plist messed up");
	    }

	    int flags = GetXCodeProjectFlags(CodeSignatureHelper.CBSecurityFramework);
		Debug.Log("flags " + flags);
	    CBPostProcessHelper.getInstance().updateXCodeProject(path, flags);
	    string ChartBoostDataPath = Application.dataPath + "/ChartboostSDK/CBPlugin/";
	    CBPostProcessHelper.getInstance().updatePBXtoSDK(path, ChartBoostDataPath);
	    if(assetsAdded)
	    {
	      UnityEditor.EditorUtility.DisplayDialog("Note", "New assets added to XCode project. Please confirm their Target Membership. Tutorial for this coming soon at our website.","Ok");
	    }
		else
		{
			UnityEditor.EditorUtility.DisplayDialog("Reminder", "If your build fails, check the following to make sure the Chartboost SDK is setup correctly: 1. Assets copied into build correctly (Project Navigator -> Frameworks/Libraries) 2.Info.plist updated 3.Build Phases includes framework, weak framework, and assets ", "Ok");
		}
	}
	
    #endregion
    #region Xcode Flags and Linking
    private static void PrintFlags(int flags)
    {
        if ((flags & CBPostProcessHelper.ShouldLinkQuartzCoreBit) > 0)
            Debug.Log("ShouldLinkQuartzCoreBit");
        if ((flags & CBPostProcessHelper.ShouldLinkAdSupportBit) > 0)
			Debug.Log( "ShouldLinkAdSupportBit");
        if ((flags & CBPostProcessHelper.ShouldLinkStoreKitBit) > 0)
            Debug.Log("ShouldLinkStoreKitBit");
        if ((flags & CBPostProcessHelper.ShouldLinkMessageUIBit) > 0)
            Debug.Log("ShouldLinkMessageUIBit");
        if ((flags & CBPostProcessHelper.ShouldLinkTwitterBit) > 0)
            Debug.Log("ShouldLinkTwitterBit");
        if ((flags & CBPostProcessHelper.ShouldLinkSecurityBit) > 0)
            Debug.Log("ShouldLinkSecurityBit");
    }

    private static int GetXCodeProjectFlags(bool SecurityFramework)
    {
        int flags = 0;
		
			flags = flags | CBPostProcessHelper.ShouldLinkTwitterBit;

        if( SecurityFramework)
        {
            flags = flags | CBPostProcessHelper.ShouldLinkSecurityBit;
        }

        PrintFlags(flags);
        return flags;
    }
    #endregion
}

#endif
