/*
 * Runs the in-game screen: each frame, Updata advances the shared player, door, item, shot and
 * enemy states, and Render draws either the status panel and the clipped map or a pause message.
 * The map background is a 20 by 12 grid of tiles built by InitView, which the constructor calls.
 * That method picks a tile set from the player's current floor and turns the bottom row into wall.
 * Game objects live in singletons and lists under State, so this scene only orders their updates
 * and sets their drawing order. Death starts a frame counter that switches to GameOverScene, and
 * the pause key toggles a flag that freezes updates and hides the map.
 */
using System;
using System.Collections.Generic;
using SharpDX;
using SharpDX.Direct2D1;
using QuickEscaper2.Game.Input;
using QuickEscaper2.Game.Resource;
using QuickEscaper2.Game.State;

namespace QuickEscaper2.Game.GUI
{
    /// <summary>ゲーム画面</summary>
    internal sealed class ActionScene : Scene
    {
        #region 表示エリア設定

        /// <summary>マップ左端座標</summary>
        public const int OffsetX = 20;
        /// <summary>マップ上端座標</summary>
        public const int OffsetY = 40;

        /// <summary>マップタイル幅</summary>
        public const float MassWidth = 20f;
        /// <summary>マップタイル高さ</summary>
        public const float MassHeight = 20f;

        /// <summary>マップ幅</summary>
        public const float MapWidth = MapHeight / 3f * 5f;
        /// <summary>マップ高さ</summary>
        public const float MapHeight = 240f;

        #endregion
        #region フィールド

        /// <summary>構造体タイル配列</summary>
        private MapTile[,] mapTileAry = new MapTile[mapLength0, mapLength1];
        /// <summary>タイル配列１の大きさ</summary>
        private const Int32 mapLength0 = (Int32)(MapWidth / MassWidth);
        /// <summary>タイル配列２の大きさ</summary>
        private const Int32 mapLength1 = (Int32)(MapHeight / MassWidth);
        /// <summary>ポーズ状態フラグ</summary>
        private Boolean isPause;
        /// <summary>ゲームオーバー遷移までの時間</summary>
        private Int32 gameOverTime;

        #endregion
        #region 構造体

        /// <summary>地図を構成するタイル</summary>
        private struct MapTile
        {
            /// <summary>表示画像リソース</summary>
            public BitmapResource Resource { get; set; }
            /// <summary>X座標</summary>
            public Single X { get; set; }
            /// <summary>Y座標</summary>
            public Single Y { get; set; }

            /// <summary>表示描写</summary>
            /// <param name="dr">表示マネージャー</param>
            public void Render(DisplayRenderer dr, Single offsetX, Single offsetY)
            {
                // X and Y already hold absolute screen positions that include the map offset, so
                // the tile is drawn there as stored.
                dr.DrawImage(Resource, Direction.Right, X, Y);
            }
        }

        #endregion
        #region 生成

        /// <summary>コンストラクタ</summary>
        public ActionScene()
        {
            // The floor start time is recorded before the tiles are built.
            State.PlayData.InitStartFloorTime();

            InitView();
        }
        /// <summary>配列セット</summary>
        public void InitView()
        {
            // Ref arguments must be assigned before the call, so both start as Title until the
            // floor branches in InitSelectViewTiles replace them.
            var backBmp = BitmapResource.Title;
            var wallBmp = BitmapResource.Title;

            InitSelectViewTiles(ref backBmp, ref wallBmp);

            InitViewArraySet(backBmp, wallBmp);
        }
        /// <summary>タイルセット選択</summary>
        private void InitSelectViewTiles(ref BitmapResource backBmp, ref BitmapResource wallBmp)
        {
            // NowFloor is shown on screen as NowFloor + 1, so index 0 is floor 1; for example, 360
            // falls in the below-450 range and uses set 3.
            int tileNum = State.PlayerState.Instance.NowFloor;

            if (tileNum < 100)
            {
                backBmp = BitmapResource.MapChipBack0;
                wallBmp = BitmapResource.MapChipWall0;
            }
            else if (tileNum < 200)
            {
                backBmp = BitmapResource.MapChipBack1;
                wallBmp = BitmapResource.MapChipWall1;
            }
            else if (tileNum < 350)
            {
                backBmp = BitmapResource.MapChipBack2;
                wallBmp = BitmapResource.MapChipWall2;
            }
            else if (tileNum < 450)
            {
                backBmp = BitmapResource.MapChipBack3;
                wallBmp = BitmapResource.MapChipWall3;
            }
            else if (tileNum < 550)
            {
                backBmp = BitmapResource.MapChipBack4;
                wallBmp = BitmapResource.MapChipWall4;
            }
            else
            {
                // Above the fixed ranges, the background and the wall are drawn independently, so
                // mixed pairs such as back2 with wall4 can occur.
                int n0 = MathHelper.Random.Next(5);
                int n1 = MathHelper.Random.Next(5);
                switch (n0)
                {
                    case 0: backBmp = BitmapResource.MapChipBack0;    break;
                    case 1: backBmp = BitmapResource.MapChipBack1;   break;
                    case 2: backBmp = BitmapResource.MapChipBack2;   break;
                    case 3: backBmp = BitmapResource.MapChipBack3;   break;
                    case 4: backBmp = BitmapResource.MapChipBack4;   break;
                }
                switch (n1)
                {
                    case 0: wallBmp = BitmapResource.MapChipWall0;    break;
                    case 1: wallBmp = BitmapResource.MapChipWall1;   break;
                    case 2: wallBmp = BitmapResource.MapChipWall2;   break;
                    case 3: wallBmp = BitmapResource.MapChipWall3;   break;
                    case 4: wallBmp = BitmapResource.MapChipWall4;   break;
                }
            }
        }
        /// <summary>配列のセットをする</summary>
        private void InitViewArraySet(BitmapResource backBmp, BitmapResource wallBmp)
        {
            // The first dimension holds 20 columns along x and the second holds 12 rows along y.
            Int32 lenA = mapTileAry.GetLength(0);
            Int32 lenB = mapTileAry.GetLength(1);

            for (Int32 i = 0; i < lenA; i++)
            {
                for (Int32 j = 0; j < lenB; j++)
                {
                    // For example, the tile at i = 3, j = 2 lands at x = 20 + 60 = 80 and y = 40 +
                    // 40 = 80.
                    float x = ActionScene.OffsetX + i * ActionScene.MassWidth;
                    float y = ActionScene.OffsetY + j * ActionScene.MassHeight;

                    mapTileAry[i, j].X = x;
                    mapTileAry[i, j].Y = y;
                    mapTileAry[i, j].Resource = backBmp;
                }
            }
            // The second pass runs after the fill, so the wall overwrites the background on the
            // last row (j = 11, y = 260).
            for (Int32 i = 0; i < lenA; i++)
            {
                mapTileAry[i, lenB - 1].Resource = wallBmp;
            }
        }

        #endregion

        /// <summary>更新</summary>
        /// <param name="e">キャッシュ付きキーボードイベント</param>
        public override void Updata(KeyboardEvent e)
        {
            // While the player is dead, nothing else is updated and the pause key is ignored.
            if (State.PlayerState.Instance.IsDead)
            {
                gameOverTime++;

                // The equality test fires once, on the 50th dead frame; the counter keeps rising
                // afterwards but never matches again.
                if (gameOverTime == 50)
                {
                    Display.Scene = new GameOverScene();
                }

                return;
            }
            // The toggle fires only on the first pressed frame, so holding the key does not flip
            // the state every frame.
            if (e.GetUseKeyState(UseKeyButton.Pause) == UseKeyState.StartPress)
            {
                isPause = !isPause;
            }
            // The pause key is checked before this return, so it still works while the game is
            // paused.
            if (isPause)
            {
                return;
            }

            // The player updates first, so doors, items, shots and enemies see the player's new
            // state within the same frame.
            State.PlayerState.Instance.Updata(e);
            State.DoorState.Instance.Updata(e, Display);
            State.ItemState.Instance.Updata();

            // プレイヤー発射物
            for (int i = 0; i < State.PlayerShotState.List.Count; i++)
            {
                // Count is re-read on every pass, so entries appended to the list during the loop
                // are also updated this frame.
                State.PlayerShotState.List[i].Updata();
            }
            // 敵状態
            for (int i = 0; i < State.EnemyState.List.Count; i++)
            {
                State.EnemyState.List[i].Updata(e);
            }
            // 敵発射物
            for (int i = 0; i < State.EnemyShotState.List.Count; i++)
            {
                State.EnemyShotState.List[i].Updata();
            }
        }

        /// <summary>描写</summary>
        /// <param name="dr">表示マネージャー</param>
        public override void Render(DisplayRenderer dr)
        {
            // While paused, only the message is drawn and the map and status panel are hidden.
            if (!isPause)
            {
                RenderPlayData(dr);
                //-------------------------------

                RenderMapView(dr);
            }
            else
            {
                dr.DrawTextSmall("一時停止中", Color.Lime, 100f, 100f);
                // The text names the key currently bound to Pause, rather than a fixed letter.
                dr.DrawTextSmall(Input.UseKeyButtonEx.GetAtt(Input.UseKeyButton.Pause).NowKey + " キーを押すと再開", Color.Lime, 100f, 200f);
            }
        }
        /// <summary>プレイデータ欄の描写</summary>
        /// <param name="dr">表示マネージャー</param>
        private void RenderPlayData(DisplayRenderer dr)
        {
            // Status items sit around the map: the floor and the time bar at y 12, the score and
            // the life row at y 287, and the weapon at y 315.
            var state = State.PlayerState.Instance;
            // フロア数
            dr.DrawTextSmall("フロア " + (state.NowFloor + 1), Color.Lime, 250f, 12f);
            // 得点
            dr.DrawTextSmall("得点　" + state.Score, Color.Lime, 250f, 287f);

            // 武器表示
            dr.DrawImage(BitmapResource.Item2, Direction.Right, 20f, 315f);
            dr.DrawTextSmall(state.ShotCount.ToString(), Color.Lime, 50f, 315f);

            RenderLife(dr);
            RenderTime(dr);
        }
        /// <summary>ライフ欄の描写</summary>
        /// <param name="dr">表示マネージャー</param>
        private void RenderLife(DisplayRenderer dr)
        {
            // One icon is drawn per point of maximum HP, 24 px apart from x = 20; with MaxHp 5 and
            // Hp 3, hearts sit at 20, 44 and 68 and damage icons at 92 and 116.
            for (int i = 0; i < State.PlayerState.MaxHp; i++)
            {
                var bmp = BitmapResource.DamageLife;
                int x = 20 + i * 24;
                if (i < State.PlayerState.Instance.Hp)
                {
                    bmp = BitmapResource.Item0;
                }

                dr.DrawImage(bmp, Direction.Right, x, 287f);
            }
        }
        /// <summary>時間欄の描写</summary>
        /// <param name="dr">表示マネージャー</param>
        private void RenderTime(DisplayRenderer dr)
        {
            var state = State.PlayerState.Instance;
            int maxW = 180;

            dr.DrawImage(BitmapResource.Item1, Direction.Right, 20f, 12f);
            // The fill width scales the 180 px bar by LimitTimePercent, so a value of 0.5 fills 90
            // px.
            dr.FillRectangle(Color.Aqua, 50f, 12f, maxW * state.LimitTimePercent, 20f);
            dr.DrawRectangle(Color.White, 50f, 12f, maxW, 21f);
        }
        /// <summary>地図欄の描写</summary>
        /// <param name="dr">表示マネージャー</param>
        private void RenderMapView(DisplayRenderer dr)
        {
            var size = Program.MapSize;
            // Everything drawn for the map is clipped to this rectangle at the map's top-left
            // offset.
            var rect = new RectangleF(ActionScene.OffsetX, ActionScene.OffsetY, size.Width, size.Height);

            // This push must be matched by the pop at the end of the method, or later drawing
            // would stay clipped.
            dr.RenderTarget.PushAxisAlignedClip(rect, AntialiasMode.Aliased);
            //-----------

            foreach (var item in this.mapTileAry)
            {
                item.Render(dr, ActionScene.OffsetX, ActionScene.OffsetY);
            }
            // The drawing order sets the layering: tiles, doors, items, enemies, enemy shots and
            // player shots, with the player drawn last on top.
            State.DoorState.Instance.Render(dr, ActionScene.OffsetX, ActionScene.OffsetY);
            State.ItemState.Instance.Render(dr, ActionScene.OffsetX, ActionScene.OffsetY);
            for (int i = 0; i < State.EnemyState.List.Count; i++)
            {
                State.EnemyState.List[i].Render(dr, ActionScene.OffsetX, ActionScene.OffsetY);
            }
            for (int i = 0; i < State.EnemyShotState.List.Count; i++)
            {
                State.EnemyShotState.List[i].Render(dr, ActionScene.OffsetX, ActionScene.OffsetY);
            }
            for (int i = 0; i < State.PlayerShotState.List.Count; i++)
            {
                State.PlayerShotState.List[i].Render(dr, ActionScene.OffsetX, ActionScene.OffsetY);
            }
            State.PlayerState.Instance.Render(dr, ActionScene.OffsetX, ActionScene.OffsetY);

            //-----------
            dr.RenderTarget.PopAxisAlignedClip();

        }
    }
}
