using System;
using QuickEscaper2.Game.Resource;
using QuickEscaper2.Game.Input;

namespace QuickEscaper2.Game.State
{
    /// <summary>敵の動作インターフェース</summary>
    internal interface IEnemyAction
    {
        /// <summary>アクション</summary>
        /// <param name="e">キャッシュ付きキーボードイベント</param>
        /// <param name="state">敵状態</param>
        void Action(KeyboardEvent e, EnemyState state);

        /// <summary>表示画像</summary>
        BitmapResource Sprite { get; }
    }
}
