/*
 * A two-choice quiz item built on IdiomExplainData. Init adds Answer1 and Answer2 to Answers and
 * shuffles them, recording in RightIndex where Answer1, the correct choice, ends up. HideIndex is
 * Answer1's position inside Idiom, and IsKong compares against it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.bribevex.Context.Game.Idiom
{
	[Serializable]
	public class IdiomXiuLianData : IdiomExplainData
	{
		public string Answer1;

		public string Answer2;

		[NonSerialized]
		public List<string> Answers = new List<string>();

		[NonSerialized]
		public int RightIndex;

		[NonSerialized]
		public int Id;

		public void Init()
		{
			Answers.Add(Answer1);
			Answers.Add(Answer2);
			RandomAnswer();
		}

		public void RandomAnswer()
		{
			List<string> list = new List<string>();
			// For example, starting from [A, B] and drawing index 1 first gives [B], then [B, A],
			// so RightIndex becomes 1.
			while (Answers.Count > 0)
			{
				int index = UnityEngine.Random.Range(0, Answers.Count);
				list.Add(Answers[index]);
				Answers.RemoveAt(index);
			}
			Answers = list;
			// If both answers are equal, IndexOf returns the first match, 0.
			RightIndex = Answers.IndexOf(Answer1);
		}

		public void InitId()
		{
			// Random.Range with ints excludes the upper bound, so Id falls between 0 and 99.
			Id = UnityEngine.Random.Range(0, 100);
		}

		public bool IsKong(int index)
		{
			return HideIndex() == index;
		}

		public int HideIndex()
		{
			return base.Idiom.IndexOf(Answer1);
		}

		public bool IsRight(int index)
		{
			return index == RightIndex;
		}
	}
}
