// Stand-in for ControlFreak2's touch-control rig: it only marks the object that holds the touch controls.
namespace ControlFreak2
{
	public class InputRig : UnityEngine.MonoBehaviour { }
}
