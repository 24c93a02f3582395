/*
 * Names every image the game draws, attaching to each a resource name and two numbers. The first
 * group covers the title and the player, then doors and keys, items, enemies and their shots, and
 * finally the map chips. Most entries use 20 and 20, the same as the 20-pixel map tile in
 * ActionScene; the title uses 250 by 100 and the enemy shot uses 10 by 10.
 */
namespace QuickEscaper2.Game.Resource
{
    /// <summary>画像リソースの種類</summary>
    internal enum BitmapResource
    {
        [BitmapResource("title", 250, 100)] Title,
        //============================================
        [BitmapResource("player", 20, 20)] Player,
        [BitmapResource("player_weapon", 20, 20)] PlayerWeapon,
        [BitmapResource("player_shot", 20, 20)] PlayerShot,
        [BitmapResource("damageLife", 20, 20)] DamageLife,
        //============================================
        [BitmapResource("door_open", 20, 20)] DoorOpen,
        [BitmapResource("door_close", 20, 20)] DoorClose,
        [BitmapResource("key", 20, 20)] DoorKey,
        //============================================
        [BitmapResource("item0", 20, 20)] Item0,    // ハート
        [BitmapResource("item1", 20, 20)] Item1,    // 時間
        [BitmapResource("item2", 20, 20)] Item2,    // 弾数
        [BitmapResource("item3", 20, 20)] Item3,    // ゴールド微
        [BitmapResource("item4", 20, 20)] Item4,    // ゴールド中
        [BitmapResource("item5", 20, 20)] Item5,    // ゴールド大
        //============================================
        [BitmapResource("enemy/0", 20, 20)] Enemy0,
        [BitmapResource("enemy/1", 20, 20)] Enemy1,
        [BitmapResource("enemy/2", 20, 20)] Enemy2,
        [BitmapResource("enemy/3", 20, 20)] Enemy3,
        [BitmapResource("enemy/4", 20, 20)] Enemy4,
        [BitmapResource("enemy/5", 20, 20)] Enemy5,
        [BitmapResource("enemy/6", 20, 20)] Enemy6,
        [BitmapResource("enemy/7", 20, 20)] Enemy7,
        [BitmapResource("enemy/8", 20, 20)] Enemy8,
        [BitmapResource("enemy/9", 20, 20)] Enemy9,
        [BitmapResource("enemy/shot0", 10, 10)] EnemyShot0,
        [BitmapResource("enemy/weapon0", 20, 20)] EnemyWeapon0,
        //============================================
        [BitmapResource("mapChip/back0", 20, 20)] MapChipBack0,
        [BitmapResource("mapChip/back1", 20, 20)] MapChipBack1,
        [BitmapResource("mapChip/back2", 20, 20)] MapChipBack2,
        [BitmapResource("mapChip/back3", 20, 20)] MapChipBack3,
        [BitmapResource("mapChip/back4", 20, 20)] MapChipBack4,
        [BitmapResource("mapChip/wall0", 20, 20)] MapChipWall0,
        [BitmapResource("mapChip/wall1", 20, 20)] MapChipWall1,
        [BitmapResource("mapChip/wall2", 20, 20)] MapChipWall2,
        [BitmapResource("mapChip/wall3", 20, 20)] MapChipWall3,
        [BitmapResource("mapChip/wall4", 20, 20)] MapChipWall4,
    }
}
