using System;
using SharpDX;
using QuickEscaper2.Game.GUI;

namespace QuickEscaper2.Game
{
    /// <summary>テキストメニュー項目インターフェース</summary>
    internal interface ITextMenu
    {
        /// <summary>表示文字列</summary>
        String Text { get; }
        /// <summary>選択時の処理</summary>
        Action Select { get; }
        /// <summary>表示座標</summary>
        Vector2 Point { get; }

        /// <summary>描写</summary>
        /// <param name="dr">表示マネージャー</param>
        /// <param name="isCursorView">カーソルを表示するか</param>
        void Render(DisplayRenderer dr, Boolean isCursorView);
    }
}
