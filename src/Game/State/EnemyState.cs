/*
 * Enemies are held in a static list. Add drops any spawn whose body overlaps the player's
 * NearRect. Each Updata counts down invincibility, runs the enemy's action, resolves collisions,
 * and once Hp reaches zero adds the type's score and removes the enemy. Per-type data comes from
 * an EnemyTypeAttribute array loaded from the EnemyType enum. Each attribute builds a creator by
 * reflection, and that creator makes a fresh IEnemyAction for every enemy.
 */
using System.Collections.Generic;
using SharpDX;

using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.Resource;
using QuickEscaper2.Game.Input;

namespace QuickEscaper2.Game.State {
	internal sealed class EnemyState : ICharacterState {
		public static readonly List<EnemyState> List = new List<EnemyState>();

		/// <summary>
		/// A spawn inside the player's NearRect is silently discarded rather than added.
		/// </summary>
		public static void Add(EnemyState state) {
			if(!PlayerState.Instance.NearRect.Intersects(state.BodyRect)) { List.Add(state); }
		}
		
		public EnemyType            EnemyType          { get; private set; }
		public int                  Hp                 { get; set; }
		/// <summary>
		/// Only an Hp of exactly zero counts as dead. AddDamage lowers Hp by one at a time, so a
		/// positive MaxHp reaches zero exactly.
		/// </summary>
		public bool                 IsDead             { get { return Hp == 0; } }
		public float                InvincibleTime     { get; private set; }
		public bool                 IsInvincible       { get { return (0 < InvincibleTime); } }
		public WeaponState          Weapon             { get; private set; }
		public BitmapResource       Sprite             { get { return Actor.Sprite; } }
		public Direction            Direction          { get; set; }
		public Vector2              Point              { get; set; }
		public Size2F               Size               { get { return this.GetSize(); } }
		public RectangleF           BodyRect           { get { return this.GetBodyRect(); } }
		public float                X                  { get { return Point.X; } set { Point = new Vector2(value, Point.Y); } }
		public float                Y                  { get { return Point.Y; } set { Point = new Vector2(Point.X, value); } }
		public float                Width              { get { return Size.Width;  } }
		public float                Height             { get { return Size.Height; } }
		public bool                 PlayerAttackGuard  { get; set; }
		public IEnemyAction         Actor              { get; private set; }
		public bool                 IsHide             { get; set; }

		/// <summary>
		/// The enemy is placed on the map bottom line and raised by the type's StartOffsetY. The
		/// other constructor does the same but picks a random direction.
		/// </summary>
		public EnemyState(EnemyType enemyType, Direction direction, float offsetX) {
			var att = enemyType.GetAtt();

			EnemyType = enemyType;
			Hp        = att.MaxHp;
			Actor     = att.EnemyCreator.Create();
			Direction = direction;
			Weapon    = new WeaponState(this, null, BitmapResource.Item0);
			this.SetPoint(offsetX, att.StartOffsetY, Direction);
		}

		public EnemyState(EnemyType enemyType, float offsetX) {
			var att = enemyType.GetAtt();

			EnemyType = enemyType;
			Hp        = att.MaxHp;
			Actor     = att.EnemyCreator.Create();
			Direction = MathHelper.GetDirectionRandom();
			Weapon    = new WeaponState(this, null, BitmapResource.Item0);
			this.SetPoint(offsetX, att.StartOffsetY, Direction);
		}

		public void Updata(KeyboardEvent e) {
			// AddDamage sets this to 12, so an enemy ignores further damage for the next 12
			// updates.
			if(IsInvincible) { InvincibleTime -= 1;	}

			// The actor moves first, collisions are tested at the new position, and the death
			// check comes last. The score is therefore added in the same update as the final hit.
			Actor.Action(e, this);
			HitObject();

			if(IsDead) {
				PlayerState.Instance.Score += EnemyType.GetAtt().Score;
				List.Remove(this);
			}
		}

		private void HitObject() {
			var pState = PlayerState.Instance;

			if(pState.BodyRect.Intersects(BodyRect)) {
				pState.AddDamage();
			}

			if(Weapon.IsUsing && pState.BodyRect.Intersects(Weapon.BodyRect)) {
				pState.AddDamage();
			}

			// With PlayerAttackGuard set, a melee hit counts only when the weapon's direction
			// equals the enemy's. For example, an enemy facing Right is hurt only by a weapon
			// facing Right.
			if(pState.Weapon.IsUsing && pState.Weapon.BodyRect.Intersects(BodyRect)) {
				if(!PlayerAttackGuard) {
					AddDamage();
				}
				else {
					if(pState.Weapon.Direction == Direction) {
						AddDamage();
					}
				}
			}

			// At most one bullet is consumed per update: the first one that overlaps is removed
			// and the loop stops, whether or not the guard let it do damage. While the enemy is
			// invincible, bullets are neither tested nor removed.
			for(int i=0; i<PlayerShotState.List.Count; i++) {
				var bullet = PlayerShotState.List[i];
				if(!IsInvincible && bullet.BodyRect.Intersects(BodyRect)) {
					if(!PlayerAttackGuard) {
						AddDamage();
					}
					else {
						if(bullet.Direction == Direction) {
							AddDamage();
						}
					}
					PlayerShotState.List.RemoveAt(i);
					break;
				}
			}
		}

		/// <summary>
		/// Damage is ignored while InvincibleTime is positive. Otherwise it costs one Hp and starts
		/// a 12-update immunity window.
		/// </summary>
		public void AddDamage() {
			if(!IsInvincible) {
				InvincibleTime = 12;
				Hp             -= 1;
			}
		}
	}

	internal static class EnemyTypeEx {
		public static EnemyTypeAttribute GetAtt(this EnemyType ex) {
			return EnemyTypeAttribute.GetAtt(ex);
		}
	}

	internal sealed class EnemyTypeAttribute : System.Attribute {
		/// <summary>
		/// The lookup indexes ary by the enum's integer value.
		/// </summary>
		public static EnemyTypeAttribute GetAtt(EnemyType e) {
			return ary[(int)e];
		}

		private static EnemyTypeAttribute[] ary = AttributeLoader.LoadAllFromEnum<EnemyType, EnemyTypeAttribute>();

		public readonly IEnemyStateCreator<IEnemyAction> EnemyCreator;
		public readonly int     MaxHp;
		public readonly int     Score;
		public readonly float   StartOffsetY;

		/// <summary>
		/// enemyCreatorType needs a parameterless constructor and must cast to
		/// IEnemyStateCreator&lt;IEnemyAction&gt;. Otherwise Activator or the cast throws while the
		/// attribute is being built.
		/// </summary>
		public EnemyTypeAttribute(System.Type enemyCreatorType, int maxHp, int score, float startOffsetY = 0) {
			this.MaxHp         = maxHp;
			this.Score         = score;
			this.StartOffsetY  = startOffsetY;
			this.EnemyCreator  = (IEnemyStateCreator<IEnemyAction>)System.Activator.CreateInstance(enemyCreatorType);
		}
	}

	/// <summary>
	/// Create returns a new T on every call, so no two enemies share an action instance.
	/// </summary>
	internal sealed class EnemyCreator<T> : IEnemyStateCreator<T> where T : IEnemyAction, new() {
		public T Create() {
			return new T();
		}
	}
}
