/*
 * Lists the enemy kinds and uses an attribute to attach to each an EnemyCreator type built over
 * its action class, together with a few numbers. Every entry passes the number 1 except
 * FatWalkMan, which passes 2, and the second numbers range from 5 to 500.
 */
namespace QuickEscaper2.Game.State
{
    /// <summary>敵の種類</summary>
    internal enum EnemyType
    {
        [EnemyType(typeof(EnemyCreator<EnemyAction.JumpBall>), 1, 5)]
        JumpBall,
        [EnemyType(typeof(EnemyCreator<EnemyAction.WalkMan>), 1, 10)]
        WalkMan,
        [EnemyType(typeof(EnemyCreator<EnemyAction.FatWalkMan>), 2, 20)]
        FatWalkMan,
        [EnemyType(typeof(EnemyCreator<EnemyAction.Cannon>), 1, 30)]
        Cannon,
        [EnemyType(typeof(EnemyCreator<EnemyAction.Wheel>), 1, 30)]
        Wheel,
        [EnemyType(typeof(EnemyCreator<EnemyAction.MimicItem>), 1, 80)]
        MimicItem,
        [EnemyType(typeof(EnemyCreator<EnemyAction.MimicDoor>), 1, 100)]
        MimicDoor,
        [EnemyType(typeof(EnemyCreator<EnemyAction.JumpMan>), 1, 100)]
        JumpMan,
        [EnemyType(typeof(EnemyCreator<EnemyAction.Ghost>), 1, 500)]
        Ghost,
        /// <summary>
        /// Satellite is the only entry given a third number.
        /// </summary>
        [EnemyType(typeof(EnemyCreator<EnemyAction.Satellite>), 1, 200, 60)]
        Satellite,
        [EnemyType(typeof(EnemyCreator<EnemyAction.SwordMan>), 1, 500)]
        SwordMan,
        [EnemyType(typeof(EnemyCreator<EnemyAction.SieldMan>), 1, 300)]
        SieldMan,
    }
}
