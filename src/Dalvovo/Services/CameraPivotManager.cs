/*
 * Empty MonoBehaviour with no members or behaviour of its own.
 */
using UnityEngine;

namespace Dalvovo.Services
{
    public class CameraPivotManager : MonoBehaviour
    {
    }
}
