/*
 * Screens share one abstract contract: each frame the active scene gets the keyboard event through
 * Updata and draws through Render, and a scene changes screens by assigning a new scene to
 * Display.Scene. The title scene offers two entries, one that resets the play data and goes to
 * mode selection and one that opens configuration. The configuration scene lists one entry per
 * rebindable key plus a back entry. Choosing a key entry runs a four-state cycle that waits for
 * release, captures the next pressed key into that binding, then waits for release again before
 * menu input resumes. Display must be set before any menu action runs, because each action
 * dereferences it.
 */
using System.Collections.Generic;

using System.Windows.Forms;

using QuickEscaper2.Game.Input;
using QuickEscaper2.Game.Resource;
using System;
using QuickEscaper2.Game.State;
using SharpDX;

namespace QuickEscaper2.Game.GUI
{
    /// <summary>
    /// シーン。どのシーンでの基底クラス
    /// </summary>
    abstract class Scene
    {
        /// <summary>
        /// 表示クラス
        /// </summary>
        public Display Display { get; set; }
        #region オーバーライドメソッド
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="e"></param>
        public abstract void Updata(KeyboardEvent e);
        /// <summary>
        /// 描画
        /// </summary>
        /// <param name="dr"></param>
        public abstract void Render(DisplayRenderer dr);
        #endregion
    }

    /// <summary>
    /// タイトルシーン
    /// </summary>
    sealed class TitleScene : Scene
    {
        /// <summary>
        /// メニューリスト
        /// </summary>
        TextMenuList<Menu> menuList = new TextMenuList<Menu>();

        /// <summary>
        /// メニュー
        /// </summary>
        sealed class Menu : ITextMenu
        {
            /// <summary>
            /// 表示テキスト
            /// </summary>
            public string Text { get; private set; }
            /// <summary>
            /// テキストの座標
            /// </summary>
            public Vector2 Point { get; private set; }
            /// <summary>
            /// 選択された時に呼ばれるイベント
            /// </summary>
            public System.Action Select { get; private set; }
            /// <summary>
            /// 生成
            /// </summary>
            public Menu(string text, float x, float y, System.Action select)
            {
                Text = text;
                // The position is stored as a Vector2 to meet the ITextMenu contract that
                // TextMenuEx.RenderMenu is given.
                Point = new Vector2(x, y);
                Select = select;
            }
            /// <summary>
            /// 描画
            /// </summary>
            public void Render(DisplayRenderer dr, bool isCursorView)
            {
                // Drawing goes through the shared TextMenuEx.RenderMenu helper, which the
                // configuration entries also use; it is passed whether the cursor is shown for
                // this entry.
                TextMenuEx.RenderMenu(this, dr, isCursorView);
            }
        }

        /// <summary>
        /// 生成
        /// </summary>
        public TitleScene()
        {
            //はじめる
            menuList.List.Add(new Menu("はじめる", 190, 180, () =>
                {
                    // PlayerState is reset with an empty mode name and the default start floor 0
                    // before the mode selection scene is created.
                    PlayData.Reset("");
                    Display.Scene = new GameModeSelectScene();
                }));

            //設定
            menuList.List.Add(new Menu("設定", 190, 245, () =>
                {
                    Display.Scene = new ConfigScene();
                }));
        }
        #region オーバーライドメソッド
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="e"></param>
        public override void Updata(KeyboardEvent e)
        {
            // All input on this screen goes to the menu list, and the scene keeps no other state.
            menuList.Updata(e);
        }
        /// <summary>
        /// 描画
        /// </summary>
        public override void Render(DisplayRenderer dr)
        {
            dr.DrawImage(BitmapResource.Title, Direction.Right, 100, 14);
            dr.DrawTextSmall("(C) gallera 2016", Color.Lime, 10, 310);
            // The menu is drawn after the title image and the small text, so it is painted over
            // them wherever they overlap.
            menuList.Render(dr);
        }
        #endregion
    }

    /// <summary>
    /// 設定シーン
    /// </summary>
    sealed class ConfigScene : Scene
    {
        /// <summary>
        /// 変更中の状態
        /// </summary>
        enum KeyChangeState
        {
            /// <summary>
            /// Not is normal menu navigation; Start, NowChange and End form one rebinding cycle
            /// that returns to Not, and only Updata moves between the states.
            /// </summary>
            Not,
            /// <summary>
            /// Entered from KeyChangeStart and left once no key is pressed.
            /// </summary>
            Start,
            /// <summary>
            /// Waiting for the key to capture.
            /// </summary>
            NowChange,
            /// <summary>
            /// The new key is already stored; waiting for it to be released.
            /// </summary>
            End,
        }

        /// <summary>
        /// メニューリスト
        /// </summary>
        TextMenuList<Menu> menuList = new TextMenuList<Menu>();
        /// <summary>
        /// 状態
        /// </summary>
        KeyChangeState keyChangeState;

        /// <summary>
        /// メニュー
        /// </summary>
        sealed class Menu : ITextMenu
        {
            /// <summary>
            /// ヘッダー
            /// </summary>
            public string Header { get; private set; }
            /// <summary>
            /// 表示テキスト
            /// </summary>
            public string Text
            {
                // The label is built on each read rather than stored, so it always shows the
                // binding currently held by UseKeyButtonEx.
                get
                {
                    var text = Header;
                    if (ChangeKey != null)
                    {
                        text += " : " + UseKeyButtonEx.GetAtt(ChangeKey.Value).NowKey;
                    }
                    return text;
                }
            }
            /// <summary>
            /// テキストの座標
            /// </summary>
            public Vector2 Point { get; private set; }
            /// <summary>
            /// 変更するキー
            /// </summary>
            public UseKeyButton? ChangeKey { get; private set; }
            /// <summary>
            /// 選択された時に呼ばれるイベント
            /// </summary>
            public System.Action Select { get; private set; }
            /// <summary>
            /// 生成
            /// </summary>
            public Menu(string header, UseKeyButton? changeKey, float x, float y, System.Action select)
            {
                Header = header;
                ChangeKey = changeKey;
                Point = new Vector2(x, y);
                Select = select;
            }
            /// <summary>
            /// 描画
            /// </summary>
            public void Render(DisplayRenderer dr, bool isCursorView)
            {
                TextMenuEx.RenderMenu(this, dr, isCursorView);
            }
        }

        /// <summary>
        /// 生成
        /// </summary>
        public ConfigScene()
        {
            //キー設定
            menuList.List.Add(new Menu("　　　上キー　", UseKeyButton.Up, 72, 50, KeyChangeStart));
            // Every key entry shares KeyChangeStart, and the binding to change is read later from
            // menuList.NowSelectMenu, so the handler needs no argument. Each header is seven
            // full-width characters padded with full-width spaces, so all headers have the same
            // length at x 72. Rows are 30 apart, with a 40 gap between the direction keys and the
            // action keys.
            menuList.List.Add(new Menu("　　　下キー　", UseKeyButton.Down, 72, 80, KeyChangeStart));
            menuList.List.Add(new Menu("　　　左キー　", UseKeyButton.Left, 72, 110, KeyChangeStart));
            menuList.List.Add(new Menu("　　　右キー　", UseKeyButton.Right, 72, 140, KeyChangeStart));

            menuList.List.Add(new Menu("ジャンプキー　", UseKeyButton.OkayAndJump, 72, 180, KeyChangeStart));
            menuList.List.Add(new Menu("　　攻撃キー　", UseKeyButton.Weapon, 72, 210, KeyChangeStart));
            menuList.List.Add(new Menu("飛び道具キー　", UseKeyButton.Shot, 72, 240, KeyChangeStart));

            menuList.List.Add(new Menu("一時停止キー　", UseKeyButton.Pause, 72, 270, KeyChangeStart));

            //戻る
            menuList.List.Add(new Menu("戻る", null, 150, 310, () =>
                {
                    // Bindings are written the moment a key is captured, so going back needs no
                    // save step.
                    Display.Scene = new TitleScene();
                }));
        }

        /// <summary>
        /// キー変更の開始
        /// </summary>
        void KeyChangeStart()
        {
            // A cycle starts only from Not; a call in any other state is ignored.
            if (keyChangeState == KeyChangeState.Not)
            {
                keyChangeState = KeyChangeState.Start;
            }
        }

        #region オーバーライドメソッド
        /// <summary>
        /// 描画
        /// </summary>
        public override void Render(DisplayRenderer dr)
        {
            // The prompt replaces the heading in all three cycle states, not only while the scene
            // waits for the new key.
            var str = keyChangeState == KeyChangeState.Not ? "・キー設定" : "・キーを押すと変更されます";
            dr.DrawTextSmall(str, Color.Lime, 120, 20);
            menuList.Render(dr);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="e"></param>
        public override void Updata(KeyboardEvent e)
        {
            // Menu input is handled only in Not, so the cursor cannot move and no entry can be
            // chosen during a rebinding cycle.
            switch (keyChangeState)
            {
                case KeyChangeState.Not:
                    menuList.Updata(e);
                    break;
                case KeyChangeState.Start:
                    // Waiting for release stops the key that confirmed the menu entry from being
                    // captured as the new binding.
                    if (!e.IsPress())
                    {
                        keyChangeState = KeyChangeState.NowChange;
                    }
                    break;
                case KeyChangeState.NowChange:
                    {
                        // The first press after release becomes the new key. ChangeKey.Value is
                        // non-null here because only key entries call KeyChangeStart and the
                        // selection cannot move during the cycle.
                        if (e.IsPress())
                        {
                            keyChangeState = KeyChangeState.End;
                            UseKeyButtonEx.GetAtt(menuList.NowSelectMenu.ChangeKey.Value).NowKey = e.GetPressKey();
                        }
                        break;
                    }
                case KeyChangeState.End:
                    // Waiting for release stops the newly bound key from also reaching the menu on
                    // the first frame back in Not.
                    if (!e.IsPress())
                    {
                        keyChangeState = KeyChangeState.Not;
                    }
                    break;
            }
        }
        #endregion
    }
}
