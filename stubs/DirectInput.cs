// Stand-in for SharpDX's Windows-only parts: SharpDX.DirectInput, a keyboard whose keys are pressed and released by the window's key events (see RenderLoop).
using System.Collections.Generic;

namespace SharpDX.DirectInput
{
	public enum Key
	{
		D0, D1, D2, D3, D4, D5, D6, D7, D8, D9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, LeftArrow, RightArrow,
	}

	public sealed class DirectInput { }

	public sealed class KeyboardState
	{
		public KeyboardState() { PressedKeys = new List<Key>(); }

		/// <summary>The keys held now, in the order they were pressed.</summary>
		public List<Key> PressedKeys { get; private set; }

		public bool IsPressed(Key key) { return PressedKeys.Contains(key); }
	}

	public sealed class Keyboard
	{
		private static readonly List<Key> held = new List<Key>();
		private bool acquired;

		public Keyboard(DirectInput directInput) { }

		/// <summary>The entry that the window's key events use: presses or releases a key.</summary>
		public static void SetKey(Key key, bool pressed)
		{
			held.Remove(key);
			if (pressed) { held.Add(key); }
		}

		public void Acquire() { acquired = true; }

		public void GetCurrentState(ref KeyboardState state)
		{
			state.PressedKeys.Clear();
			if (acquired) { state.PressedKeys.AddRange(held); }
		}
	}
}
