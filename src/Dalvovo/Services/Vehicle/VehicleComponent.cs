using System;
using System.Collections.Generic;
using UnityEngine;

namespace Dalvovo.Services.Vehicle
{
    /// <summary>
    /// A part of a vehicle, on the root of its prefab, with the pieces assigned in the Inspector.
    /// The lifecycle hooks do nothing here; derived components override what they need.
    /// </summary>
    public class VehicleComponent : MonoBehaviour, IVehicleComponent
    {
        public enum PieceType
        {
            CAMERA_PIVOT
        }

        [SerializeField]
        private List<VehiclePiece> pieces = new List<VehiclePiece>();

        public List<VehiclePiece> Pieces => pieces;

        public T GetVehicleComponent<T>() where T : class => GetComponentInChildren<T>();

        public T[] GetVehicleComponents<T>() where T : class => GetComponentsInChildren<T>();

        public virtual void Init()
        {
        }

        public virtual void Shutdown()
        {
        }

        public virtual void InjectDependencies(IConfigurableVehicle configurableVehicle)
        {
        }

        public virtual void InitWithDependencies()
        {
        }

        public virtual void RefreshDependencies()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnFixedUpdate()
        {
        }

        public virtual void OnStartSpawn()
        {
        }

        public virtual void OnFinishSpawn()
        {
        }
    }

    /// <summary>
    /// A GameObject of the vehicle that plays a given part, such as the camera pivot.
    /// </summary>
    [Serializable]
    public class VehiclePiece
    {
        public VehicleComponent.PieceType Type;
        public GameObject Go;
    }
}
