namespace QuickEscaper2.Game.Input
{
    /// <summary>キーの押下状態</summary>
    internal enum UseKeyState
    {
        /// <summary>押されていない</summary>
        NotPress,
        /// <summary>押され始め</summary>
        StartPress,
        /// <summary>押され続けている</summary>
        Pressing,
    }
}
