using System.Collections.Generic;
using System.Linq;
using UnityEngine;


namespace TordeRel
{
    public static class PlatformHelper
    {
	    public enum Platform
	    {
		    Editor,
		    Ios,
		    Android,
		    WP8,
		    Windows,
            Mac,
		    Linux,
		    WebGL,
		    XBoxOne,
		    PS4,
		    Vita,
		    Switch,
            WSA
	    }

        public static List<Platform> PlatfomStrings()
        {
            return ((Platform[])System.Enum.GetValues(typeof(Platform))).ToList();
        }

	    public static bool IsPlatformWithMouse()
	    {
		    switch (Application.platform)
		    {
			    case RuntimePlatform.WindowsEditor:
			    case RuntimePlatform.WindowsPlayer:
			    case RuntimePlatform.OSXEditor:
			    case RuntimePlatform.OSXPlayer:
				case RuntimePlatform.LinuxPlayer:
                case RuntimePlatform.WebGLPlayer:
                case RuntimePlatform.WSAPlayerX86:
                case RuntimePlatform.WSAPlayerX64:
                case RuntimePlatform.WSAPlayerARM:
                    return true;
            }

		    return false;
	    }

	    public static bool IsPlatformWithTouchPad()
	    {
		    switch (Application.platform)
		    {
			    case RuntimePlatform.IPhonePlayer:
			    case RuntimePlatform.Android:
				    return true;
		    }
		    return false;
	    }

	    public static bool IsMobilePlatform()
	    {
		    switch (Application.platform)
		    {
			    case RuntimePlatform.IPhonePlayer:
			    case RuntimePlatform.Android:
				    return true;
		    }
		    return false;
	    }

	    public static bool IsStandalonePlatform()
	    {
		    return true;
	    }

	    public static bool IsEditorPlatform()
	    {
            return Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.LinuxEditor
                || Application.platform == RuntimePlatform.OSXEditor;
        }

	    public static Platform GetPlatform()
	    {
		    return GetPlatform(Application.platform);
	    }

	    public static Platform GetPlatform(RuntimePlatform runtimePlatform)
        {
	        switch (runtimePlatform)
	        {
		        case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.LinuxEditor:
                {
			        return Platform.Editor;
		        }
		        case RuntimePlatform.Android:
		        {
			        return Platform.Android;
		        }
		        case RuntimePlatform.IPhonePlayer:
		        {
			        return Platform.Ios;
		        }
		        case RuntimePlatform.WSAPlayerARM:
		        case RuntimePlatform.WSAPlayerX64:
		        case RuntimePlatform.WSAPlayerX86:
		        {
			        return Platform.WSA;
		        }
		        case RuntimePlatform.WindowsPlayer:
		        {
			        return Platform.Windows;
		        }
		        case RuntimePlatform.OSXPlayer:
		        {
			        return Platform.Mac;
		        }
		        case RuntimePlatform.LinuxPlayer:
		        {
			        return Platform.Linux;
		        }
		        case RuntimePlatform.WebGLPlayer:
		        {
			        return Platform.WebGL;
		        }
                case RuntimePlatform.XboxOne:
                {
                    return Platform.XBoxOne;
                }
                case RuntimePlatform.PS4:
                {
                    return Platform.PS4;
                }
                case RuntimePlatform.Switch:
                {
                    return Platform.Switch;
                }
                default:
		        {
                    Debug.LogError("Runtime platform " + runtimePlatform + " is not mapped to a platform!");
                    throw new System.NotImplementedException();
		        }
	        }
        }

        public static Platform GetBuildTargetPlatform()
        {
#if UNITY_STANDALONE_WIN
            //Windows build selected
            return Platform.Windows;
#elif UNITY_STANDALONE_OSX
            //Mac build selected
            return Platform.Mac;
#elif UNITY_STANDALONE_LINUX
            //Linux build selected
            return Platform.Linux;
#elif UNITY_ANDROID
            //Android build selected
            return Platform.Android;
#elif UNITY_IOS
            //iOS build selected
            return Platform.Ios;
#elif UNITY_WEBGL
            //WebGL build selected
            return Platform.WebGL;
#elif UNITY_XBOXONE
            //Xbox One build selected
            return Platform.XBoxOne;
#elif UNITY_PS4
            //PS4 build selected
            return Platform.PS4;
#elif UNITY_WINRT
            //WSA build selected
            return Platform.WSA;
#else
            //No supported build target selected
            Debug.LogError("BuildTarget is not supported");
            return Platform.Linux;
#endif
        }
    }
}
