/*
 * Declares vehicle classes and a throttle that takes an input ratio, reports its normalized value,
 * and can be blocked or unblocked per object, or force-unblocked.
 */
using UnityEngine;

namespace Dalvovo.Services.Vehicle
{
    public enum VehicleClass {
        A1,
        A,
        B,
        C1,
        C,
        D1,
        D,
        F,
        INSTRUCTOR
    }

    public interface IVehicleThrottle
    {   
        void SetInput(float ratio);
        float NormalizedThrotle { get; set; }
        bool IsBlocked { get; }
        void Block(object obj);
        void Unblock(object obj);
        void ForceUnblock();
        int GetThrotle();
    }
}
