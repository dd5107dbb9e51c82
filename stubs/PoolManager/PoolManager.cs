// Stand-in for the PoolManager pooling plug-in: the pools by name (plain C#, no engine).
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
    public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();

    static PoolManager()
    {
        Engine.Resetting += Pools.Clear;
    }
}
