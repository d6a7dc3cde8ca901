using UnityEngine;

/// <summary>
/// Steps the map through a palette; the camera's background is the map colour.
/// </summary>
public class ColorManager : MonoBehaviour {

	public Camera mapCamera;
	public Color[] colors = {
		new Color (0.55f, 0.8f, 0.9f),
		new Color (0.95f, 0.75f, 0.55f),
		new Color (0.65f, 0.85f, 0.6f),
		new Color (0.8f, 0.65f, 0.9f)
	};

	int colorIndex = 0;

	public void MapColorChange()
	{
		colorIndex = (colorIndex + 1) % colors.Length;
		mapCamera.backgroundColor = colors [colorIndex];
	}
}
