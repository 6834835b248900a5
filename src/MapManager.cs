/*
 * Builds the level scenery. Play clears every child of Map, then instantiates the prefab for the
 * saved "City" at a fixed start position under Map.
 */
using UnityEngine;

public class MapManager : Singleton<MapManager>
{
    public GameObject Map;

    private void Start()
    {
    }

    public void Play()
    {
        ClearMap();
        CloneMap(new Vector3(-0.2f, 0.9f, 0f));
    }

    public void ClearMap()
    {
        if (Map.transform.childCount != 0)
        {
            // Object.Destroy is deferred to the end of the frame, so childCount stays the same
            // during the loop and every child is visited.
            for (int i = 0; i < Map.transform.childCount; i++)
            {
                Object.Destroy(Map.transform.GetChild(i).gameObject);
            }
        }
    }

    public void CloneMap(Vector3 pos)
    {
        // City values 0 to 4 each load one prefab from Resources/Prefabs. Any other value clones
        // nothing, which leaves Map empty after ClearMap.
        switch (PlayerPrefs.GetInt("City"))
        {
            case 0:
                {
                    GameObject cityMap = Object.Instantiate(Resources.Load("Prefabs/Phap")) as GameObject;
                    // The position is set before parenting, and assigning a parent keeps the world
                    // position, so the map appears at pos whatever Map's own transform is.
                    cityMap.transform.position = pos;
                    cityMap.transform.parent = Map.transform;
                    break;
                }
            case 1:
                {
                    GameObject cityMap = Object.Instantiate(Resources.Load("Prefabs/Anh")) as GameObject;
                    cityMap.transform.position = pos;
                    cityMap.transform.parent = Map.transform;
                    break;
                }
            case 2:
                {
                    GameObject cityMap = Object.Instantiate(Resources.Load("Prefabs/NewYork")) as GameObject;
                    cityMap.transform.position = pos;
                    cityMap.transform.parent = Map.transform;
                    break;
                }
            case 3:
                {
                    GameObject cityMap = Object.Instantiate(Resources.Load("Prefabs/Au")) as GameObject;
                    cityMap.transform.position = pos;
                    cityMap.transform.parent = Map.transform;
                    break;
                }
            case 4:
                {
                    GameObject cityMap = Object.Instantiate(Resources.Load("Prefabs/AiCap")) as GameObject;
                    cityMap.transform.position = pos;
                    cityMap.transform.parent = Map.transform;
                    break;
                }
        }
    }
}
