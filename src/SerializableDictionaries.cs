/*
 * Gives each key and value pairing of the generic SerializableDictionary its own concrete,
 * non-generic [Serializable] class. Fields can then be typed with these classes.
 */
using System;
using UnityEngine;

[Serializable]
public class ChatPrivateSerializableDictionary : com.bribevex.Common.SerializableDictionary<long, string>
{
}

[Serializable]
public class HeroChipsSerializableDictionary : com.bribevex.Common.SerializableDictionary<int, int>
{
}

[Serializable]
public class AccountServerDataSerializableDictionary : com.bribevex.Common.SerializableDictionary<int, com.bribevex.Common.SystemSetting.AccountServerData>
{
}

[Serializable]
public class IdiomDianGuCollectionSerializableDictionary : com.bribevex.Common.SerializableDictionary<int, com.bribevex.Common.RoleSetting.IdiomDianGuData>
{
}
