/*
 * Null checks log and return false, while assertions log then throw; the int, long and object
 * overloads reduce to the bool form, which builds the message.
 */
using System;
using UnityEngine;

namespace com.bribevex.Common
{
	public class Debuger
	{
		/// Check null
		/// return true if success
		public static bool Check(object obj, string formatStr = null, params object[] args)
		{
			if (obj != null) return true;
			// A null or empty format falls back to a fixed failure text.
			if (string.IsNullOrEmpty(formatStr))
				formatStr = @"[Check Null] Failed!";
			LogManager.LogError("[!!!]" + formatStr, args); // NOTE: You should Check Null not Assert
			return false;
		}

        [IFix.Core.IDTag(1)]
        public static void Assert(bool result)
		{
			Assert(result, string.Empty);
		}

		[IFix.Core.IDTag(0)]
		public static void Assert(bool result, string msg, params object[] args)
		{
			if (!result)
			{
				// Without msg, args are ignored and only the fixed prefix is logged and thrown.
				string message = string.IsNullOrEmpty(msg) ? "Assert Failed! " : StringUtils.LinkText("Assert Failed! ", string.Format(msg, args));
				LogManager.LogError(message);
				throw new Exception(message);
			}
		}

		[IFix.Core.IDTag(2)]
		public static void Assert(int result)
		{
			// Only zero fails, so Assert(0) throws while Assert(-1) passes.
			Assert(result != 0);
		}

		[IFix.Core.IDTag(3)]
		public static void Assert(long result)
		{
			Assert(result != 0);
		}

		[IFix.Core.IDTag(4)]
		public static void Assert(object obj)
		{
			Assert(obj != null);
		}
	}

}
