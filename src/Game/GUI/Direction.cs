namespace QuickEscaper2.Game.GUI
{
    /// <summary>向き</summary>
    internal enum Direction
    {
        /// <summary>左</summary>
        Left,
        /// <summary>右</summary>
        Right,
    }
}
