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
