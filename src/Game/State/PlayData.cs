/*
 * Static members coordinate one play session: Reset forwards to PlayerState, Save writes a result
 * summary and creates unlock marker files, and InitStartFloorTime prepares a floor. A floor is
 * prepared by updating the player's floor-start state and clearing or reinitializing shots, door,
 * item and enemies. InitMap then picks a tier by comparing the floor number with the start-floor
 * constants in ascending order. The beginner tier places fixed layouts, while each later tier uses
 * random rolls for key, item and enemies, with chances and type ranges that grow with the floor.
 * Every random tier ends with a pinch check that sets a LifeHeel item.
 */
using System;
using System.Collections.Generic;
using System.IO;

using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Resource;

using SharpDX;

namespace QuickEscaper2.Game.State
{
    /// <summary>
    /// プレイの状態
    /// </summary>
    static class PlayData
    {
        /// <summary>
        /// 初心者向けモード開始フロア
        /// </summary>
        public const int BeginnerModeStartFloor = 0;

        /// <summary>
        /// 優しいモード開始フロア
        /// </summary>
        public const int EasyModeStartFloor = 5;

        /// <summary>
        /// 通常モード開始フロア
        /// </summary>
        public const int MediumModeStartFloor = 100;

        /// <summary>
        /// キツイモード開始フロア
        /// </summary>
        public const int HardModeStartFloor = 200;

        /// <summary>
        /// マゾモード開始フロア
        /// </summary>
        public const int VeryHardModeStartFloor = 350;

        /// <summary>
        /// 終焉モード開始フロア
        /// </summary>
        public const int LastModeStartFloor = 550;

        /// <summary>
        /// マゾモード
        /// </summary>
        public static bool IsRunVeryHardMode
        {
            // The file is checked on every read, relative to the working directory; Save creates
            // it when a run ends with NowFloor above VeryHardModeStartFloor.
            get { return File.Exists("veryHard.txt"); }
        }

        /// <summary>
        /// 終焉モード
        /// </summary>
        public static bool IsRunLastMode
        {
            // Same check for the marker that Save creates when NowFloor is above
            // LastModeStartFloor.
            get { return File.Exists("last.txt"); }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="startFloor"></param>
        public static void Reset(string mode, int startFloor = 0)
        {
            // startFloor defaults to 0, the beginner start, so a caller that passes only a mode
            // begins at the first floor.
            PlayerState.Instance.Reset(mode, startFloor);
        }

        /// <summary>
        /// 結果保存
        /// </summary>
        public static void Save()
        {
            var p = PlayerState.Instance;
            var result = "";
            result += p.GameMode + "でプレイし、\n";
            // NowFloor is shown plus one, so a game over at NowFloor 0 prints "フロア 1".
            result += "フロア " + (p.NowFloor + 1) + "でゲームオーバー\n\n";
            result += "脱出回数 " + p.EscapeCount + "\n";
            result += "　　得点 " + p.Score + "\n";

            // The test is strictly greater: ending on NowFloor 350, shown as floor 351, does not
            // create the marker, while NowFloor 351 does.
            if (p.NowFloor > VeryHardModeStartFloor)
            {
                // File.Create returns an open FileStream. Disposing it at once leaves an empty
                // file with no handle held, and an existing marker is recreated empty.
                File.Create("veryHard.txt").Dispose();
            }
            if (p.NowFloor > LastModeStartFloor)
            {
                // Same rule for the last tier: only NowFloor 551 or higher creates this marker.
                File.Create("last.txt").Dispose();
            }

            // The result file is overwritten on each Save, so only the latest run is kept.
            File.WriteAllText("結果.txt", result);
        }

        /// <summary>
        /// フロア開始時の状態
        /// </summary>
        public static void InitStartFloorTime()
        {
            // PlayerState is updated first. The clears and Init calls then run before placement,
            // so placement starts from empty shot and enemy lists and freshly initialized door and
            // item state. Without the clears, EnemyState.Add in the placement methods would add to
            // the previous floor's enemies.
            PlayerState.Instance.InitStartFloorTime();
            PlayerShotState.List.Clear();
            DoorState.Instance.Init();
            ItemState.Instance.Init();
            EnemyState.List.Clear();
            EnemyShotState.List.Clear();
            // NowFloor is read only after PlayerState.InitStartFloorTime has run.
            InitMap(PlayerState.Instance.NowFloor);
        }

        /// <summary>
        /// 次フロアの配置を行う
        /// </summary>
        private static void InitMap(int nowFloor)
        {
            #region 初心者向けモード
            // The checks run from the lowest floor up and each returns, so the ranges are
            // half-open: 0–4 beginner, 5–99 easy, 100–199 medium, 200–349 hard, 350–549 very hard,
            // 550 and above last. For example, floor 200 fails the tests against 5, 100 and 200
            // and lands in the hard tier.
            if (nowFloor < EasyModeStartFloor)
            {
                InitMapBeginner(nowFloor);
                return;
            }
            #endregion

            #region 優しいモード
            if (nowFloor < MediumModeStartFloor)
            {
                InitMapEasy(nowFloor);
                return;
            }
            #endregion

            #region 通常モード
            if (nowFloor < HardModeStartFloor)
            {
                InitMapMedium(nowFloor);
                return;
            }
            #endregion

            #region キツイモード
            if (nowFloor < VeryHardModeStartFloor)
            {
                InitMapHard(nowFloor);
                return;
            }
            #endregion

            #region マゾモード
            if (nowFloor < LastModeStartFloor)
            {
                InitMapVeryHard(nowFloor);
                return;
            }
            #endregion

            #region 終焉モード
            // There is no upper bound, so every floor from 550 on ends here.
            InitMapLast(nowFloor);
            #endregion

        }

        /// <summary>
        /// 初心者向けモード
        /// </summary>
        private static void InitMapBeginner(int nowFloor)
        {
            //ステージで使うインスタンスの参照
            var p = PlayerState.Instance;
            var d = DoorState.Instance;
            // k is the door's Key, so setting it places the key that belongs to this floor's door.
            var k = DoorState.Instance.Key;
            var i = ItemState.Instance;

            // Only floors 0 to 4 arrive here from InitMap. Any other value, such as a negative
            // floor, matches no case and places nothing, not even the player.
            switch (nowFloor)
            {
                // Floor 0 has only the player and the door: no key, item or enemy.
                case 0:
                    //プレイヤーは左端
                    p.SetPoint(20, 0, Direction.Right);
                    //扉は真ん中
                    d.SetPoint(360, 0, Direction.Right);
                    break;
                // Floor 1 is the first to place a key, at x 360, beyond the door at 200.
                case 1:
                    //プレイヤーは左端
                    p.SetPoint(20, 0, Direction.Right);
                    //扉は真ん中
                    d.SetPoint(200, 0, Direction.Right);
                    //鍵は右端
                    k.Set(Direction.Right, 360, 0);
                    break;
                // Floor 2 is the first to place an item.
                case 2:
                    //プレイヤーは左端
                    p.SetPoint(30, 0, Direction.Right);
                    //扉は真ん中
                    d.SetPoint(100, 0, Direction.Right);
                    //アイテムは右端
                    i.Set(ItemType.TimeHeel, Direction.Right, 250, 0);
                    break;
                // Floor 3 is the first to add an enemy, going into the list cleared by
                // InitStartFloorTime.
                case 3:
                    //プレイヤーは左端
                    p.SetPoint(20, 0, Direction.Right);
                    //扉は真ん中
                    d.SetPoint(360, 0, Direction.Right);
                    //エネミーは右端
                    EnemyState.Add(new EnemyState(EnemyType.JumpBall, Direction.Left, 200));
                    break;
                // Floor 4 combines an item and an enemy.
                case 4:
                    //プレイヤーは左端
                    p.SetPoint(20, 0, Direction.Right);
                    //扉もプレイヤーと同じ方にしておく
                    d.SetPoint(360, 0, Direction.Right);
                    //右はアイテム
                    i.Set(ItemType.LifeHeel, Direction.Right, 270, 0);
                    //左から右に進む人
                    EnemyState.Add(new EnemyState(EnemyType.WalkMan, Direction.Left, 140));
                    break;
            }
        }

        /// <summary>
        /// 優しいモード
        /// </summary>
        private static void InitMapEasy(int nowFloor)
        {
            //ステージで使うインスタンスの参照
            var p = PlayerState.Instance;
            var d = DoorState.Instance;
            var k = DoorState.Instance.Key;
            var i = ItemState.Instance;

            // The tier's first floor holds only the player and the door, with no rolls; every
            // later tier opens the same way.
            if (nowFloor == EasyModeStartFloor)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
            }
            else if (nowFloor < 50)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
                //右から左へ移動するキィ
                if (MathHelper.Random.Next(101) < 20)
                {
                    // Random.Next(101) yields 0 to 100, so "< 20" passes for 20 of 101 values,
                    // about 19.8%.
                    k.Set(Direction.Right, MathHelper.GetMapObjectStartX(k), 0);
                }
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    // Next(3) picks underlying values 0 to 2 of ItemType; later tiers widen this
                    // to 4, 5 and 6 values.
                    var type = (ItemType)MathHelper.Random.Next(3);
                    i.Set(type, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                if (MathHelper.Random.Next(101) < 50)
                {
                    // Floors 6 to 49 draw enemy values 0 to 1, and floors 50 to 99 differ only in
                    // drawing 0 to 3. At most one enemy is added per floor in this tier, with a
                    // random direction and the same third argument, 140, that every random tier
                    // uses.
                    var type = (EnemyType)MathHelper.Random.Next(2);
                    EnemyState.Add(new EnemyState(type, MathHelper.GetDirectionRandom(), 140));
                }
            }
            else if (nowFloor <  MediumModeStartFloor)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
                //右から左へ移動するキィ
                if (MathHelper.Random.Next(101) < 20)
                {
                    k.Set(Direction.Right, MathHelper.GetMapObjectStartX(k), 0);
                }
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    var type = (ItemType)MathHelper.Random.Next(3);
                    i.Set(type, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                if (MathHelper.Random.Next(101) < 50)
                {
                    var type = (EnemyType)MathHelper.Random.Next(4);
                    EnemyState.Add(new EnemyState(type, MathHelper.GetDirectionRandom(), 140));
                }
            }
            
            //残り時間が10秒なら残り時間回復アイテムを配置する
            if (p.IsPinch)
            {
                // This runs for every floor of the tier, including the start floor, and after the
                // random item, so on those floors i.Set is called again with LifeHeel.
                i.Set(ItemType.LifeHeel, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
            }
        }

        /// <summary>
        /// 通常モード
        /// </summary>
        private static void InitMapMedium(int nowFloor)
        {
            //ステージで使うインスタンスの参照
            var p = PlayerState.Instance;
            var d = DoorState.Instance;
            var k = DoorState.Instance.Key;
            var i = ItemState.Instance;

            if (nowFloor == MediumModeStartFloor)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
            }
            else if (nowFloor < 150)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
                //右から左へ移動するキィ
                if (MathHelper.Random.Next(101) < 30)
                {
                    // The key chance rises to 30 of 101, about 29.7%, for floors 101 to 199.
                    k.Set(Direction.Right, MathHelper.GetMapObjectStartX(k), 0);
                }
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    // Items now draw from four ItemType values, 0 to 3.
                    var type = (ItemType)MathHelper.Random.Next(4);
                    i.Set(type, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                if (MathHelper.Random.Next(101) < 50)
                {
                    // Floors 101 to 149 draw enemy values 0 to 5, and floors 150 to 199 draw 0 to
                    // 8.
                    var type = (EnemyType)MathHelper.Random.Next(6);
                    EnemyState.Add(new EnemyState(type, MathHelper.GetDirectionRandom(), 140));
                }
            }
            else if (nowFloor < HardModeStartFloor)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
                //右から左へ移動するキィ
                if (MathHelper.Random.Next(101) < 30)
                {
                    k.Set(Direction.Right, MathHelper.GetMapObjectStartX(k), 0);
                }
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    var type = (ItemType)MathHelper.Random.Next(4);
                    i.Set(type, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                if (MathHelper.Random.Next(101) < 50)
                {
                    var type = (EnemyType)MathHelper.Random.Next(9);
                    EnemyState.Add(new EnemyState(type, MathHelper.GetDirectionRandom(), 140));
                }
            }

            //残り時間が10秒なら残り時間回復アイテムを配置する
            if (p.IsPinch)
            {
                // Same pinch rule as in the easy tier, applied after any random item.
                i.Set(ItemType.LifeHeel, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
            }
        }

        /// <summary>
        /// キツイモード
        /// </summary>
        private static void InitMapHard(int nowFloor)
        {
            //ステージで使うインスタンスの参照
            var p = PlayerState.Instance;
            var d = DoorState.Instance;
            var k = DoorState.Instance.Key;
            var i = ItemState.Instance;

            if (nowFloor == HardModeStartFloor)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
            }
            else if (nowFloor < 275)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
                //右から左へ移動するキィ
                if (MathHelper.Random.Next(101) < 50)
                {
                    // The key chance is 50 of 101, about 49.5%, in both halves of this tier.
                    k.Set(Direction.Right, MathHelper.GetMapObjectStartX(k), 0);
                }
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    var type = (ItemType)MathHelper.Random.Next(4);
                    i.Set(type, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                if (MathHelper.Random.Next(101) < 50)
                {
                    // Floors 201 to 274 draw enemy values 0 to 8, the same as late medium; floors
                    // 275 to 349 add value 9.
                    var type = (EnemyType)MathHelper.Random.Next(9);
                    EnemyState.Add(new EnemyState(type, MathHelper.GetDirectionRandom(), 140));
                }
            }
            else if (nowFloor < VeryHardModeStartFloor)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
                //右から左へ移動するキィ
                if (MathHelper.Random.Next(101) < 50)
                {
                    k.Set(Direction.Right, MathHelper.GetMapObjectStartX(k), 0);
                }
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    var type = (ItemType)MathHelper.Random.Next(4);
                    i.Set(type, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                if (MathHelper.Random.Next(101) < 50)
                {
                    var type = (EnemyType)MathHelper.Random.Next(10);
                    EnemyState.Add(new EnemyState(type, MathHelper.GetDirectionRandom(), 140));
                }
            }

            //残り時間が10秒なら残り時間回復アイテムを配置する
            if (p.IsPinch)
            {
                // Same pinch rule, applied after any random item.
                i.Set(ItemType.LifeHeel, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
            }
        }

        /// <summary>
        /// マゾモード
        /// </summary>
        private static void InitMapVeryHard(int nowFloor)
        {
            //ステージで使うインスタンスの参照
            var p = PlayerState.Instance;
            var d = DoorState.Instance;
            var k = DoorState.Instance.Key;
            var i = ItemState.Instance;

            if (nowFloor == VeryHardModeStartFloor)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
            }
            else if (nowFloor < 450)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
                //右から左へ移動するキィ
                if (MathHelper.Random.Next(101) < 70)
                {
                    // The key chance is 70 of 101, about 69.3%.
                    k.Set(Direction.Right, MathHelper.GetMapObjectStartX(k), 0);
                }
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    // Items draw from five values, 0 to 4.
                    var type = (ItemType)MathHelper.Random.Next(5);
                    i.Set(type, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                if (MathHelper.Random.Next(101) < 50)
                {
                    // Floors 351 to 449 still roll 50 of 101 for an enemy, drawn from twelve
                    // values.
                    var type = (EnemyType)MathHelper.Random.Next(12);
                    EnemyState.Add(new EnemyState(type, MathHelper.GetDirectionRandom(), 140));
                }
            }
            else if (nowFloor < LastModeStartFloor)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も左端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Right);
                //右から左へ移動するキィ
                if (MathHelper.Random.Next(101) < 70)
                {
                    k.Set(Direction.Right, MathHelper.GetMapObjectStartX(k), 0);
                }
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    var type = (ItemType)MathHelper.Random.Next(5);
                    i.Set(type, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                var type2 = (EnemyType)MathHelper.Random.Next(12);
                // From 450 to 549 the enemy roll is dropped, so every such floor gets exactly one
                // enemy.
                EnemyState.Add(new EnemyState(type2, MathHelper.GetDirectionRandom(), 140));
            }

            //残り時間が10秒なら残り時間回復アイテムを配置する
            if (p.IsPinch)
            {
                i.Set(ItemType.LifeHeel, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
            }
        }

        /// <summary>
        /// 終焉モード
        /// </summary>
        private static void InitMapLast(int nowFloor)
        {
            //ステージで使うインスタンスの参照
            var p = PlayerState.Instance;
            var d = DoorState.Instance;
            var k = DoorState.Instance.Key;
            var i = ItemState.Instance;

            // This start floor differs from earlier tiers: the door is set facing Left, and a key
            // is always placed, also facing Left.
            if (nowFloor == LastModeStartFloor)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉も右端
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, Direction.Left);
                //キィは左
                k.Set(Direction.Left, MathHelper.GetMapObjectStartX(k), 0);
            }
            else if (nowFloor < 650)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉もランダム
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, MathHelper.GetDirectionRandom());
                //キィもランダム
                k.Set(MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(k), 0);
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    // From here on the key is placed on every floor without a roll. Door, key and
                    // item directions are random instead of fixed Right, and items draw from six
                    // values, 0 to 5.
                    var type = (ItemType)MathHelper.Random.Next(6);
                    i.Set(type, MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                var type2 = (EnemyType)MathHelper.Random.Next(12);
                // Every floor from 551 to 649 gets one enemy.
                EnemyState.Add(new EnemyState(type2, MathHelper.GetDirectionRandom(), 140));
            }
            else if (nowFloor == 650)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉もランダム
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, MathHelper.GetDirectionRandom());
                //キィもランダム
                k.Set(MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(k), 0);
            }
            else if (nowFloor < 750)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉もランダム
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, MathHelper.GetDirectionRandom());
                //キィもランダム
                k.Set(MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(k), 0);

                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    // Floors 650, 750 and 850 each hold just the player, door and key. Floors 651
                    // to 749 always get an item, because a failed 30-of-101 roll falls back to
                    // ScoreUp0.
                    var type = (ItemType)MathHelper.Random.Next(6);
                    i.Set(type, MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(i), 0);
                }
                else
                {
                    i.Set(ItemType.ScoreUp0, MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                for (int j = 0; j < 2; j++)
                {
                    // Two enemies are added per floor from 651 to 749, each drawn on its own, so
                    // both can be the same type.
                    var type2 = (EnemyType)MathHelper.Random.Next(12);
                    EnemyState.Add(new EnemyState(type2, MathHelper.GetDirectionRandom(), 140));
                }
            }
            else if (nowFloor == 750)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉もランダム
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, MathHelper.GetDirectionRandom());
                //キィもランダム
                k.Set(MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(k), 0);
            }
            else if (nowFloor < 850)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉もランダム
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, MathHelper.GetDirectionRandom());
                //キィもランダム
                k.Set(MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(k), 0);
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    var type = (ItemType)MathHelper.Random.Next(6);
                    i.Set(type, MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(i), 0);
                }
                else
                {
                    // Floors 751 to 849 follow the same rule with ScoreUp1 as the fallback.
                    i.Set(ItemType.ScoreUp1, MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                for (int j = 0; j < 2; j++)
                {
                    var type2 = (EnemyType)MathHelper.Random.Next(12);
                    EnemyState.Add(new EnemyState(type2, MathHelper.GetDirectionRandom(), 140));
                }
            }
            else if (nowFloor == 850)
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉もランダム
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, MathHelper.GetDirectionRandom());
                //キィもランダム
                k.Set(MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(k), 0);
            }
            else
            {
                //プレイヤーは左端
                p.SetPoint(MathHelper.GetMapObjectStartX(p), 0, Direction.Right);
                //扉もランダム
                d.SetPoint(MathHelper.GetMapObjectStartX(d), 0, MathHelper.GetDirectionRandom());
                //キィもランダム
                k.Set(MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(k), 0);
                //アイテムも設置する
                if (MathHelper.Random.Next(101) < 30)
                {
                    var type = (ItemType)MathHelper.Random.Next(6);
                    i.Set(type, MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(i), 0);
                }
                else
                {
                    // From 851 on, the fallback is ScoreUp2. No further range follows, so every
                    // higher floor is built this way.
                    i.Set(ItemType.ScoreUp2, MathHelper.GetDirectionRandom(), MathHelper.GetMapObjectStartX(i), 0);
                }
                //エネミーも設置する
                for (int j = 0; j < 3; j++)
                {
                    // Three enemies per floor from 851 on, each drawn from twelve values with its
                    // own random direction.
                    var type = (EnemyType)MathHelper.Random.Next(12);
                    EnemyState.Add(new EnemyState(type, MathHelper.GetDirectionRandom(), 140));
                }
            }

            //残り時間が10秒なら残り時間回復アイテムを配置する
            if (p.IsPinch)
            {
                // The pinch item faces Right even in this tier, where other items get a random
                // direction, and it is set after any item placed above.
                i.Set(ItemType.LifeHeel, Direction.Right, MathHelper.GetMapObjectStartX(i), 0);
            }
        }
    }
}
