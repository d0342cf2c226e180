/*
 * A board cell holding one character at grid position X, Y. Only Word, X and Y are serialized; the
 * sign, done, barrier, used and hint fields are runtime state. IsRight holds only when a non-empty
 * SignWord equals Word. Index converts the coordinates through the IdiomModel singleton.
 */
using System;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Idiom
{
	[Serializable]
	public class IdiomWord
	{
		public string Word;

		public int X;

		public int Y;

		[NonSerialized]
		public string SignWord;

		[NonSerialized]
		public bool IsDone;

		[NonSerialized]
		public bool IsIgnoreBarrier;

		[NonSerialized]
		public bool IsUsed;

		[NonSerialized]
		public bool IsHint;

		public bool IsSignWord
		{
			get
			{
				return !string.IsNullOrEmpty(SignWord);
			}
		}

		public bool IsRight
		{
			get
			{
				return IsSignWord && Word.Equals(SignWord);
			}
		}

		public int Index
		{
			get
			{
				return Singleton<IdiomModel>.Instance.CoordinateToIndex(X, Y);
			}
		}

		public void CancelSign()
		{
			SignWord = string.Empty;
		}

		public void Done(bool isDone = true)
		{
			IsDone = isDone;
		}

		public void Hint(bool isHint = true)
		{
			IsHint = isHint;
		}

		/// <summary>
		/// Reset leaves IsHint as it is; the answer tile's Init clears it separately.
		/// </summary>
		public void Reset()
		{
			CancelSign();
			IsDone = false;
			IsIgnoreBarrier = false;
			IsUsed = false;
		}
	}
}
