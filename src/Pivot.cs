/*
 * Component that holds a CameraPivotType set in the Inspector; nothing in this class reads it.
 */
using Dalvovo.Services;
using UnityEngine;

public class Pivot : MonoBehaviour
{
    [SerializeField] private CameraPivotType pivotType;
}
