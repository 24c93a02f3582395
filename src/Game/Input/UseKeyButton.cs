/*
 * Lists the eight game actions and uses an attribute to tie each one to its DirectInput keyboard
 * key.
 */
using SharpDX.DirectInput;

namespace QuickEscaper2.Game.Input
{
    /// <summary>使用するキーボタン</summary>
    internal enum UseKeyButton
    {
        [UseKeyButton(Key.UpArrow)] Up,
        [UseKeyButton(Key.DownArrow)] Down,
        [UseKeyButton(Key.LeftArrow)] Left,
        [UseKeyButton(Key.RightArrow)] Right,
        [UseKeyButton(Key.Z)] OkayAndJump,
        [UseKeyButton(Key.X)] Weapon,
        [UseKeyButton(Key.C)] Shot,
        /// <summary>
        /// Pause is polled by ActionScene with StartPress to toggle the pause state.
        /// </summary>
        [UseKeyButton(Key.P)] Pause,
    }
}
