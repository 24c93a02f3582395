using QuickEscaper2.Game.Resource;

namespace QuickEscaper2.Game.State
{
    /// <summary>敵発射物アクターインターフェース</summary>
    internal interface IEnemyShotActor
    {
        /// <summary>画像リソース</summary>
        BitmapResource Sprite { get; }

        /// <summary>更新</summary>
        /// <param name="shot">敵発射物状態</param>
        void Updata(EnemyShotState shot);
    }
}
