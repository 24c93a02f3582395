using System;
using SharpDX;
using QuickEscaper2.Game.Resource;
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Input;

namespace QuickEscaper2.Game.State
{
    /// <summary>マップ上に登場する物体インターフェース</summary>
    internal interface IMapObjectState
    {
        /// <summary>スプライト</summary>
        BitmapResource Sprite { get; }

        /// <summary>方向プロパティ</summary>
        Direction Direction { get; set; }

        /// <summary>座標プロパティ</summary>
        Vector2 Point { get; set; }

        /// <summary>大きさ</summary>
        Size2F Size { get; }

        /// <summary>当たり判定矩形</summary>
        RectangleF BodyRect { get; }

        /// <summary>X座標</summary>
        Single X { get; set; }
        /// <summary>Y座標</summary>
        Single Y { get; set; }
        /// <summary>幅</summary>
        Single Width { get; }
        /// <summary>高さ</summary>
        Single Height { get; }
    }
}
