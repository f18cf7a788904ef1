// Stand-in for NGUI's UIRoot: the root of the UI, scaled so that manualHeight UI pixels span the
// screen's height (the UI camera sees two units from bottom to top).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 480;

	void Update()
	{
		if (manualHeight > 0)
		{
			float size = 2f / manualHeight;
			transform.localScale = new Vector3(size, size, size);
		}
	}
}
