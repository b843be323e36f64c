// Stands in for the Unity engine: the platforms that TordeRel names.
namespace UnityEngine
{
    /// <summary>
    /// Only some of Unity's members, numbered 0 to 14 here rather than with Unity's values.
    /// </summary>
    public enum RuntimePlatform
    {
        OSXEditor,
        OSXPlayer,
        WindowsPlayer,
        WindowsEditor,
        IPhonePlayer,
        Android,
        LinuxPlayer,
        LinuxEditor,
        WebGLPlayer,
        WSAPlayerX86,
        WSAPlayerX64,
        WSAPlayerARM,
        XboxOne,
        PS4,
        Switch
    }
}
