using System.Runtime.InteropServices;

namespace App.Connections
{
    /// <summary>
    /// Delegates handed from the main window to RemoteSessionManager, SessionManager and each
    /// RdpConnection, so they can report back to the window.
    /// </summary>
    public static class Callbacks
    {
        public delegate void ActionCallback();

        public delegate void TextCallback(string text);

        public delegate void TextIndexCallback(string text, int index);

        public delegate void TextFlagsCallback(string text, bool first, bool second, bool third);
    }

    public enum SwitchState
    {
        Evo,
        IP,
        RemoteViewEvo,
        SOAP
    }

    public enum ToggleState
    {
        FullScreen,
        Private,
        Shared,
        Window
    }

    public enum LevelKind
    {
        None
    }

    public enum StageKind
    {
        USERLOGIN,
        USERLOGOUT,
        CLILAUNCH,
        CLIHEARTBEAT,
        CLITERMINATION,
        CONNECTIVITY_CHECK,
        CLIFACTSQUERY
    }

    /// <summary>
    /// Win32 RECT: four 32-bit ints in Left, Top, Right, Bottom order.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct BoundsInt
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
