/*
 * Places radar markers for the objects in the static trackedObjects list and keeps them every
 * frame at switchDistance from this object toward their objects. The first tracked object gets
 * radarPrefab and the others targetPrefab. Each marker is turned against the yaw of
 * cameraWatchTransform and put on the "Radar" layer. createRadarObjects must run after
 * trackedObjects is filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarScript : MonoBehaviour
{
    public GameObject radarPrefab;

    public GameObject targetPrefab;

    public float switchDistance = 0;

    public Transform helpTransform;

    public static List<GameObject> trackedObjects = new List<GameObject>();
    /// <summary>
    /// Collects every marker ever created and is never cleared; borderObjects holds only the
    /// current set.
    /// </summary>
    private List<GameObject> radarObjects = new List<GameObject>();
    private List<GameObject> borderObjects = new List<GameObject>();

    public Transform cameraWatchTransform;

    void Start()
    {
        
    }

    void Update()
    {
        if (trackedObjects.Count == 0)
        {
            return;
        }
        for (int i = 0; i < borderObjects.Count; i++)
        {
            // Each marker is a child of its tracked object, so a marker whose object is gone is gone too.
            if (borderObjects[i] == null)
            {
                continue;
            }
            helpTransform.LookAt(borderObjects[i].transform.parent);
            borderObjects[i].transform.position = transform.position + switchDistance * helpTransform.forward;            
            // Counter-rotates by the watched camera's yaw, e.g. a yaw of 30° gives the marker a z
            // of -30°.
            borderObjects[i].transform.rotation = Quaternion.Euler(new Vector3(90, 0, -cameraWatchTransform.rotation.eulerAngles.y));
            borderObjects[i].layer = LayerMask.NameToLayer("Radar");
        }
    }

    public void createRadarObjects()
    {
        for (int i = 0; i < borderObjects.Count; i++)
        {
            Destroy(borderObjects[i]);
        }
        borderObjects.Clear();
        for (int i = 0; i < trackedObjects.Count; i++)
        {
            if (trackedObjects[i] != null)
            {
                GameObject borderObject = null;
                // Only index 0 gets radarPrefab, so a null first entry leaves no marker made from
                // it.
                if (i == 0)
                {
                    borderObject = Instantiate(radarPrefab, trackedObjects[i].transform.position, Quaternion.Euler(new Vector3(90, 0, 0)));
                }
                else
                {
                    borderObject = Instantiate(targetPrefab, trackedObjects[i].transform.position, Quaternion.Euler(new Vector3(90, 0, 0)));
                }

                // Parented to the tracked object so the marker is removed along with it.
                borderObject.transform.parent = trackedObjects[i].transform;

                borderObjects.Add(borderObject);
                radarObjects.Add(borderObject);
            }

        }
    }

}
