// Stand-in for 2D Toolkit's UI camera: the layers its clicks reach.
using UnityEngine;

public class tk2dUICamera : MonoBehaviour
{
	// Every layer by default.
	[SerializeField]
	private LayerMask raycastLayerMask = -1;

	public LayerMask FilteredMask
	{
		get { return raycastLayerMask; }
	}

	public void AssignRaycastLayerMask(LayerMask mask)
	{
		raycastLayerMask = mask;
	}
}
