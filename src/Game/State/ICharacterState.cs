using System;
using QuickEscaper2.Game.Input;

namespace QuickEscaper2.Game.State
{
    /// <summary>キャラクターの状態インターフェース</summary>
    internal interface ICharacterState : IMapObjectState
    {
        /// <summary>体力</summary>
        Int32 Hp { get; set; }
        /// <summary>死んでいるか</summary>
        Boolean IsDead { get; }
        /// <summary>無敵時間</summary>
        Single InvincibleTime { get; }
        /// <summary>無敵状態か</summary>
        Boolean IsInvincible { get; }
        /// <summary>隠れているか</summary>
        Boolean IsHide { get; set; }
        /// <summary>武器</summary>
        WeaponState Weapon { get; }

        /// <summary>アクション</summary>
        /// <param name="e">キャッシュ付きキーボードイベント</param>
        void Updata(KeyboardEvent e);
    }
}
