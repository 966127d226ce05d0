/*
 * Holds a process-wide switch set through the write-only Game property. The values 0 and 14 make
 * each Choice overload use its first argument, and any other value uses the second. Until Game is
 * set, the second is used. The delegate overloads invoke only the chosen delegate.
 */
using System;

namespace TorneVik.Client.Services
{
	internal class GameSpecific
	{
		private static bool _isDice;

		internal static int Game
		{
			set { _isDice = value == 0 || value == 14; }
		}

		internal static T Choice<T>(T diceChoice, T otherChoice)
		{
			return _isDice ? diceChoice : otherChoice;
		}

		internal static T Choice<T>(Func<T> diceChoice, Func<T> otherChoice)
		{
			return _isDice ? diceChoice() : otherChoice();
		}

		internal static void Choice(Action diceChoice, Action otherChoice)
		{
			if (_isDice)
			{
				diceChoice();
			}
			else
			{
				otherChoice();
			}
		}
	}
}
