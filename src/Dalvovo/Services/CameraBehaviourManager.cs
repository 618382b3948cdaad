/*
 * Empty MonoBehaviour that adds no behaviour of its own.
 */
using UnityEngine;  

namespace Dalvovo.Services
{
    public class CameraBehaviourManager : MonoBehaviour
    {
    }
}
