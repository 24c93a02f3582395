/*
 * Shared random source plus small geometry helpers. It picks random facings and start positions,
 * turns a target's position into an angle in degrees, and turns an angle back into per-frame X and
 * Y movement.
 */
using System;
using QuickEscaper2.Game.GUI;
using QuickEscaper2.Game.State;
using SharpDX;

namespace QuickEscaper2.Game
{
	internal static class MathHelper
	{
		public static Random Random = new Random();

		public static Direction GetDirectionRandom()
		{
			// Next(2) yields 0 or 1, which is cast directly to Direction.
			return (Direction)Random.Next(2);
		}

		public static float GetMapObjectStartX(IMapObjectState state)
		{
			// Keeps the object fully inside the map width. For example, a 20-wide object starts
			// somewhere between 0 and 380.
			return RandomUtil.NextFloat(Random, 0, Program.MapWidth - state.Width);
		}

		/// <summary>
		/// 相手との角度を得る
		/// </summary>
		public static float GetRotation(float targetX, float targetY, float myX, float myY)
		{
			// Y grows downward on screen, so a target straight to the right gives 0 degrees and
			// one straight below gives 90.
			var radian = (float)Math.Atan2(targetY - myY, targetX - myX);
			var degree = radian * 180 / MathUtil.Pi;
			return degree;
		}

		/// <summary>
		/// 角度から方向と移動量を得る
		/// </summary>
		public static void GetMove(float rotation, float speed, ref float moveX, ref float moveY)
		{
			moveX = (float)Math.Cos(rotation * (Math.PI / 180)) * speed;
			moveY = (float)Math.Sin(rotation * (Math.PI / 180)) * speed;
		}
	}
}
