/*
 * Scene service that creates a prefab for a network client and hands the new instance to a
 * callback.
 */
using UnityEngine;
using System;
using Unity.Netcode;

namespace Dalvovo.Services
{
    public interface IInstantiateService : ISceneService
    {
        void Create(GameObject prefab, Action<GameObject> onCreate, ulong networkClientId);
    }
}
