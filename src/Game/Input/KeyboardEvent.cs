/*
 * Polls the keyboard through DirectInput and tracks, for each game action, whether its bound key
 * has just been pressed, is held, or is up. This state lives on the attribute attached to each
 * UseKeyButton member and is reached through GetAtt. Updata must therefore run once per frame,
 * before any of the query methods.
 */
using System;
using SharpDX.DirectInput;

namespace QuickEscaper2.Game.Input
{
	using Key = SharpDX.DirectInput.Key;

	/// <summary>
	/// キー入力イベント
	/// </summary>
	internal sealed class KeyboardEvent
	{
		public static readonly KeyboardEvent Instance = new KeyboardEvent();
		private Keyboard kb;
		private KeyboardState kbs;
		private UseKeyButton[] useKeys = EnumHelper<UseKeyButton>.GetValues();

		private KeyboardEvent()
		{
			kb = new Keyboard(new DirectInput());
			kbs = new KeyboardState();
			kb.Acquire();
		}

		public void Updata()
		{
			kb.GetCurrentState(ref kbs);

			foreach (var key in useKeys)
			{
				var att = key.GetAtt();
				// While a key is held across frames its state goes from NotPress to StartPress to
				// Pressing and stays at Pressing. Releasing it resets to NotPress, so StartPress
				// lasts exactly one frame.
				if (kbs.IsPressed(key.GetAtt().NowKey))
					att.NowKeyState = att.NowKeyState.GetNextState();
				else
					att.NowKeyState = UseKeyState.NotPress;
			}
		}

		public bool IsUseKeyPress(UseKeyButton useKey)
		{
			return useKey.GetAtt().NowKeyState.GetPress();
		}

		public UseKeyState GetUseKeyState(UseKeyButton useKey)
		{
			return useKey.GetAtt().NowKeyState;
		}

		public Key GetPressKey()
		{
			// Reading index 0 of an empty pressed-key list throws, so IsPress must be true first.
			return kbs.PressedKeys[0];
		}

		public bool IsPress()
		{
			return kbs.PressedKeys.Count > 0;
		}
	}

	internal static class UseKeyButtonEx
	{
		/// <summary>
		/// Loaded once and cached, so the same attribute objects, which hold the mutable binding
		/// and press state, are reused on every GetAtt call, indexed by the member's integer value.
		/// </summary>
		private static UseKeyButtonAttribute[] ary = AttributeLoader.LoadAllFromEnum<UseKeyButton, UseKeyButtonAttribute>();

		public static UseKeyButtonAttribute GetAtt(this UseKeyButton ex) { return ary[(int)ex]; }
	}

	internal sealed class UseKeyButtonAttribute : Attribute
	{
		public readonly Key DefaultKey;
		public Key NowKey;
		public UseKeyState NowKeyState;

		public UseKeyButtonAttribute(Key defaultKey)
		{
			DefaultKey = defaultKey;
			// Starts with the binding set to the default key; Reset can later restore it.
			Reset();
		}

		public void Reset()
		{
			NowKey = DefaultKey;
		}
	}

	internal static class UseKeyStateEx
	{
		public static bool GetPress(this UseKeyState ex)
		{
			switch (ex)
			{
				case UseKeyState.NotPress: return false;
				case UseKeyState.StartPress: return true;
				case UseKeyState.Pressing: return true;
				default: throw new NotImplementedException();
			}
		}

		public static UseKeyState GetNextState(this UseKeyState ex)
		{
			switch (ex)
			{
				case UseKeyState.NotPress: return UseKeyState.StartPress;
				case UseKeyState.StartPress: return UseKeyState.Pressing;
				case UseKeyState.Pressing: return UseKeyState.Pressing;
				default: throw new NotImplementedException();
			}
		}
	}
}
