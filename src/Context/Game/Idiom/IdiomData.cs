/*
 * Holds one idiom puzzle level read from JSON and derives its layout. Init must run before the (x,
 * y) lookup, because it fills Pos in step with IdiomWords. From the words' bounding box, Init also
 * sets a uniform Scale and a Postion offset for narrow layouts. On every level but 1 it shuffles
 * Answers.
 */
using System;
using System.Collections.Generic;
using com.bribevex.SDK;
using UnityEngine;
using com.bribevex.Common;
using IFix;
using DG.Tweening;

namespace com.bribevex.Context.Game.Idiom
{
    [Serializable]
    public class IdiomConfig:JsonData
    {
        public int Level;

        public void Init()
        {
            
        }
    }

    [Serializable]
    public class IdiomData : JsonData
    {
        public List<IdiomWord> IdiomWords = new List<IdiomWord>();
        public List<int> Answers = new List<int>();
        public List<int> Barriers = new List<int>();
        public List<string> Idioms = new List<string>();
        public int Level;
        
        [NonSerialized] public IdiomExplainLevelData IdiomExplainLevelData;
        /// <summary>
        /// Grid cell of each word, at the same index as in IdiomWords; it stays empty until Init
        /// runs.
        /// </summary>
        [NonSerialized] public List<KeyValuePair<int, int>> Pos = new List<KeyValuePair<int, int>>();
        [NonSerialized] public Vector2 Scale;
        [NonSerialized] public Vector2 Postion;

        [Patch]
        public void Init()
        {
            //答案随机顺序
            if (Level != 1)//1号关不用改变顺序
            {
                // Each pass takes a random remaining element and removes it, so every answer is
                // kept once, in random order; the int Random.Range excludes its upper bound.
                List<int> newAnswers = new List<int>();
                while (Answers.Count > 0)
                {
                    int index = UnityEngine.Random.Range(0, Answers.Count);
                    newAnswers.Add(Answers[index]);
                    Answers.RemoveAt(index);
                }

                Answers = newAnswers;
            }
            
            // Clearing first stops a second Init call from appending coordinates twice. IdiomWords
            // must not be empty, or reading element zero throws.
            Pos.Clear();
            int minX = IdiomWords[0].X;
            int maxX = IdiomWords[0].X;
            int minY = IdiomWords[0].Y;
            int maxY = IdiomWords[0].Y;
            for (int i = 0; i < IdiomWords.Count; i++)
            {
                if (minX > IdiomWords[i].X)
                {
                    minX = IdiomWords[i].X;
                }

                if (maxX < IdiomWords[i].X)
                {
                    maxX = IdiomWords[i].X;
                }

                if (minY > IdiomWords[i].Y)
                {
                    minY = IdiomWords[i].Y;
                }

                if (maxY < IdiomWords[i].Y)
                {
                    maxY = IdiomWords[i].Y;
                }

                Pos.Add(new KeyValuePair<int, int>(IdiomWords[i].X, IdiomWords[i].Y));
            }

            // Spans count cells inclusively: X from 2 to 6 gives xNum 5.
            int xNum = maxX - minX + 1;
            int yNum = maxY - minY + 1;
            int maxNum = Math.Max(xNum, yNum);

            // The larger span sets the scale: up to 7 gives 1.3, exactly 8 gives 1.145, larger
            // gives 1.02; a 3 by 9 layout gets 1.02.
            float scale = maxNum <= 7 ? 1.3f : maxNum == 8 ? 1.145f : 1.02f;

            Scale = new UnityEngine.Vector2(scale,scale);
            float left = 0f;
            float top = 0f;
            // A span under 7 is shifted by half the missing cells times the word pitch at 1.3. For
            // xNum 5, left is 2 * (WordSize + WordInterval) * 0.5 * 1.3; top uses the same rule,
            // made negative.
            if (xNum < 7)
            {
                left = (7 - xNum) * (Singleton<IdiomModel>.Instance.WordSize + Singleton<IdiomModel>.Instance.WordInterval) * 0.5f * 1.3f;
            }

            if (yNum < 7)
            {
                top = -(7 - yNum) * (Singleton<IdiomModel>.Instance.WordSize + Singleton<IdiomModel>.Instance.WordInterval) * 0.5f * 1.3f;
            }
            
            Postion = new Vector2(left,top);
        }

        [Patch]
        public IdiomWord GetIdiomWord(int index)
        {
            // An out-of-range index logs an error and returns null rather than throwing.
            if(index < 0 || index >= IdiomWords.Count)
            {
                LogManager.LogError(new object[] { "index out length: ",index});
                return null;
            }

            return IdiomWords[index];
        }
        
        [Patch]
        public IdiomWord GetIdiomWord(int x,int y)
        {
            // KeyValuePair compares by value, so this finds the first word on that cell; an empty
            // cell returns null without logging.
            var index = Pos.IndexOf(new KeyValuePair<int, int>(x, y));
            if (index < 0)
            {
                return null;
            }
            return GetIdiomWord(index);
        }

        /// <summary>
        /// 是否为答案
        /// </summary>
        [Patch]
        public bool IsAnswer(int index)
        {
            return Answers.Contains(index);
        }
        
        /// <summary>
        /// 是否为障碍
        /// </summary>
        [Patch]
        public bool IsBarrier(int index)
        {
            return Barriers.Contains(index);
        }
    }
}
