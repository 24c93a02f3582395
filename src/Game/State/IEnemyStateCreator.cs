namespace QuickEscaper2.Game.State
{
    /// <summary>敵状態インターフェース</summary>
    /// <typeparam name="T">敵の動作</typeparam>
    internal interface IEnemyStateCreator<out T> where T : IEnemyAction
    {
        /// <summary>敵の動作を作成する</summary>
        /// <returns>敵動作</returns>
        T Create();
    }
}
