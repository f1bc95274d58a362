// Stands in for the XNA Framework 4.0 input, built on Windows Forms and System.Drawing: the keyboard is fed by
// the key messages of the program's windows, the mouse is read from Windows Forms, and no game pad is attached.
using System;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// The keys that the program reads, with their Windows virtual-key codes.
    /// </summary>
    public enum Keys
    {
        PageUp = 33, PageDown = 34, Left = 37, Up = 38, Right = 39, Down = 40,
        C = 67, D = 68, F = 70, L = 76, P = 80, R = 82, S = 83, X = 88, Z = 90,
        LeftShift = 160, LeftControl = 162
    }

    public enum ButtonState { Released, Pressed }

    public struct KeyboardState
    {
        readonly bool[] down;

        internal KeyboardState(bool[] down)
        {
            this.down = down;
        }

        public bool IsKeyDown(Keys key) { return down != null && down[(int)key]; }
        public bool IsKeyUp(Keys key) { return !IsKeyDown(key); }
    }

    public static class Keyboard
    {
        public static KeyboardState GetState()
        {
            return new KeyboardState((bool[])InputMessages.KeysDown.Clone());
        }
    }

    /// <summary>
    /// Follows the key and mouse messages of the program's windows: WM_KEYDOWN and WM_KEYUP (Ctrl and Shift
    /// arrive as 17 and 16 and are taken as the left keys), and the window that the last mouse message went to.
    /// </summary>
    class InputMessages : IMessageFilter
    {
        internal static readonly bool[] KeysDown = new bool[256];
        internal static IntPtr MouseWindow;

        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == 0x100 || m.Msg == 0x101)
            {
                int key = (int)m.WParam & 0xFF;
                if (key == 17)
                    key = (int)Keys.LeftControl;
                else if (key == 16)
                    key = (int)Keys.LeftShift;
                KeysDown[key] = m.Msg == 0x100;
            }
            else if (m.Msg >= 0x200 && m.Msg <= 0x20E)
                MouseWindow = m.HWnd;
            return false;
        }
    }

    public struct MouseState
    {
        public int X { get; internal set; }
        public int Y { get; internal set; }
        public ButtonState LeftButton { get; internal set; }
        public ButtonState RightButton { get; internal set; }
    }

    public static class Mouse
    {
        internal static Form window;
        internal static IntPtr view;

        /// <summary>
        /// The position relative to the game window's client area; the buttons count only while the mouse is
        /// with the window that the game presents into (Present records it), not with another window or a dialog.
        /// </summary>
        public static MouseState GetState()
        {
            System.Drawing.Point point = window != null ? window.PointToClient(Control.MousePosition) : Control.MousePosition;
            bool ours = window != null && InputMessages.MouseWindow == view;
            MouseButtons buttons = ours ? Control.MouseButtons : MouseButtons.None;
            return new MouseState
            {
                X = point.X,
                Y = point.Y,
                LeftButton = (buttons & MouseButtons.Left) != 0 ? ButtonState.Pressed : ButtonState.Released,
                RightButton = (buttons & MouseButtons.Right) != 0 ? ButtonState.Pressed : ButtonState.Released
            };
        }

        public static void SetPosition(int x, int y)
        {
            if (window != null)
                Cursor.Position = window.PointToScreen(new System.Drawing.Point(x, y));
        }
    }

    public struct GamePadButtons
    {
        public ButtonState Back { get { return ButtonState.Released; } }
    }

    public struct GamePadState
    {
        public GamePadButtons Buttons { get { return new GamePadButtons(); } }
    }

    /// <summary>
    /// No game pad is attached on this host: every pad has nothing pressed.
    /// </summary>
    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState();
        }
    }
}
