// Stand-in for the Cinemachine package's impulse source (Cinemachine.CinemachineImpulseSource): there
// is no camera to shake, so each impulse is counted for the host and the tests.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineImpulseSource : MonoBehaviour
    {
        public int impulseCount;

        public void GenerateImpulse() => impulseCount++;
    }
}
