using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
using PribeNex;

public class GameData : MSingleton<GameData>
{
    [SerializeField]
    public GameObject princessPrefab;

    [SerializeField]
    public List<SptiteData> sprites = new List<SptiteData>();

    public Sprite GetSprite(SptiteType type)
    {
        // SingleOrDefault throws when two entries share a type. When none match it yields null and
        // reading .sprite throws, so each type needs exactly one entry.
        return sprites.SingleOrDefault(o => o.type == type).sprite;
    }
}

[Serializable]
public class SptiteData
{
    public SptiteType type;
    public Sprite sprite;
}
