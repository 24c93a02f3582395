using SharpDX;

namespace QuickEscaper2.Game.State
{
    /// <summary>アイテムの種類</summary>
    internal enum ItemType
    {
        /// <summary>
        /// Each member's comment matches the comment on the same-numbered Item sprite in
        /// BitmapResource.
        /// </summary>
        LifeHeel,       // ライフ回復
        TimeHeel,       // 残り時間回復
        ShotCountHeel,  // 弾数回復
        ScoreUp0,       // スコア微
        ScoreUp1,       // スコア中
        ScoreUp2,       // スコア大
    }
}
