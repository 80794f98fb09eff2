// Stand-in for the Cinemachine package: cameras keep their priority and blend style, the impulse source counts
// its impulses. Nothing is rendered. Not its code.
namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.MonoBehaviour
    {
        public int Priority { get; set; } = 10;
    }

    public struct CinemachineBlendDefinition
    {
        public enum Style { Cut, EaseInOut }
        public Style m_Style;
    }

    public class CinemachineBrain : UnityEngine.MonoBehaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend;
    }

    public class CinemachineImpulseSource : UnityEngine.MonoBehaviour
    {
        public int ImpulseCount { get; private set; }
        public void GenerateImpulse() => ImpulseCount++;
    }
}
