// Stand-in for the minimap package: it keeps the level name and the map height, and switches between
// its small and its full size.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public string LevelName;
    public float height;
    public bool isFullSize;

    public void ToggleSize()
    {
        isFullSize = !isFullSize;
    }
}
