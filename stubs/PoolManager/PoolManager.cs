// Stand-in for the PoolManager pooling plug-in: the pools by name (built on the engine stand-in).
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
