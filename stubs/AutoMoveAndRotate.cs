// Stand-in for Standard Assets' AutoMoveAndRotate, which no registry here serves, written from its
// caller, openGate, which switches it on and off: while enabled it moves and turns its object.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
	public class AutoMoveAndRotate : MonoBehaviour
	{
		public Vector3 moveUnitsPerSecond;
		public Vector3 rotateAxis;
		public float rotateDegreesPerSecond;

		void Update()
		{
			transform.position = transform.position + moveUnitsPerSecond * Time.deltaTime;
			transform.Rotate(rotateAxis, rotateDegreesPerSecond * Time.deltaTime);
		}
	}
}
