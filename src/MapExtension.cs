/*
 * Switches a minimap between two preset layouts and follows the player while enlarged. ToggleMap
 * calls the minimap's own ToggleSize, applies the height, camera position, screen position,
 * anchors and pivot of the layout opposite to isZoomed, then flips the flag. isZoomed must
 * therefore match the layout currently shown. While zoomed, FixedUpdate moves the map camera each
 * physics step.
 */
using UnityEngine;

public class MapExtension : MonoBehaviour {

	public Transform mapCamera;
	public RectTransform mapCanvasObject;
	public bl_MiniMap mapHandlerScript;
	public Transform playerPosition;

	public Vector2 minAnchorPointsForUnZoomedMap;
	public Vector2 maxAnchorPointsForUnZoomedMap;
	public Vector2 pivotPointsForUnZoomedMap;
	public Vector3 mapCamPositionForUnZoomedMap;
	public Vector3 renderPositionForUnZoomedMap;
	public float heightOfUnzoomedMap;


	public Vector2 minAnchorPointsForZoomedMap;
	public Vector2 maxAnchorPointsForZoomedMap;
	public Vector2 pivotPointsForZoomedMap;
	public Vector3 mapCamPositionForZoomedMap;
	public Vector3 renderPositionForZoomedMap;
	public float heightOfzoomedMap;

	public bool isZoomed;
	// Use this for initialization
	void Start () {
		// Level 0 is titled as the tutorial; any other level gets its number appended.
		if (GameConstants.currentLevel == 0) {
			mapHandlerScript.LevelName = "Tutorial Level";
		} else {
			mapHandlerScript.LevelName = "Robot War - Level " + GameConstants.currentLevel;
		}
	}

	public void ToggleMap()
	{
		mapHandlerScript.ToggleSize ();
		if (isZoomed) {
			mapHandlerScript.height = heightOfUnzoomedMap;
			mapCamera.localPosition = mapCamPositionForUnZoomedMap;
			mapCanvasObject.transform.position = renderPositionForUnZoomedMap;
			mapCanvasObject.anchorMin = minAnchorPointsForUnZoomedMap;
			mapCanvasObject.anchorMax = maxAnchorPointsForUnZoomedMap;
			mapCanvasObject.pivot = pivotPointsForUnZoomedMap;
		} else {
			mapHandlerScript.height = heightOfzoomedMap;
			mapCamera.localPosition = mapCamPositionForZoomedMap;
			mapCanvasObject.transform.position = renderPositionForZoomedMap;
			mapCanvasObject.anchorMin = minAnchorPointsForZoomedMap;
			mapCanvasObject.anchorMax = maxAnchorPointsForZoomedMap;
			mapCanvasObject.pivot = pivotPointsForZoomedMap;
		}
		isZoomed = !isZoomed;
	}


	void FixedUpdate()
	{
		if (isZoomed) {
			// The player's world x and z, negated, become the camera's local x and y; a player at
			// (10, 0, 25) puts the camera at (-10, -25, 0).
			mapCamera.localPosition = new Vector3 (playerPosition.position.x * -1, playerPosition.position.z * -1, 0);
		}
	}
}
