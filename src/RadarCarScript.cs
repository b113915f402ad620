/*
 * Places one radar marker for each object in the static trackedObjects list and, each frame while
 * _IsShown is true, pins every marker at switchDistance from this object toward its tracked
 * object. Start places the radar camera by screen aspect ratio. createRadarObjects must be called
 * after trackedObjects is filled, since Update only moves markers that already exist.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarCarScript : MonoBehaviour
{
    public GameObject radarPrefab;

    public float switchDistance = 0;

    public Transform helpTransform;

    /// <summary>
    /// Static and shared by every RadarCarScript, separate from RadarScript's list.
    /// </summary>
    public static List<GameObject> trackedObjects = new List<GameObject>();
    /// <summary>
    /// Collects every marker ever created and is never cleared; borderObjects holds only the
    /// current set.
    /// </summary>
    private List<GameObject> radarObjects = new List<GameObject>();
    private List<GameObject> borderObjects = new List<GameObject>();

    public bool _IsShown;
    public GameObject cameraRadar;
    /// <summary>
    /// Local z of the radar camera: 98, or 32 with a bottom banner, then shifted by aspect ratio.
    /// </summary>
    private float multy = 98f;
    private float resol;
    public bool _IsHaveBottomBanner;

    void Start()
    {
        if (_IsHaveBottomBanner)
        {
            multy = 32f;
        }
        // Aspect ratio times 10. At 1920x1080 it is about 17.78, so multy = 98 - 8.78 * 16.35 ≈
        // -45.5; at 4:3 it is about 13.33, giving 98 - 2.63 * 16.35 ≈ 55.
        resol = (float)Screen.width / Screen.height * 10;
        if (resol > 17)
        {
            multy -= (resol - 9f) * 16.35f;
        }
        else if (resol > 14)
        {
            multy -= (resol - 10f) * 16.35f;
        }
        else
        {
            multy -= (resol - 10.7f) * 16.35f;
        }
        cameraRadar.transform.localPosition = new Vector3(cameraRadar.transform.localPosition.x, cameraRadar.transform.localPosition.y, multy);
    }

    void Update()
    {
        if (!_IsShown)
        {
            return;
        }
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
            // helpTransform is aimed at the tracked object so its forward gives the direction in
            // which the marker sits on the circle.
            helpTransform.LookAt(borderObjects[i].transform.parent);
            borderObjects[i].transform.position = transform.position + switchDistance * helpTransform.forward;
            borderObjects[i].layer = LayerMask.NameToLayer("RadarCar");
        }
    }

    public void createRadarObjects()
    {
        for (int i = 0; i < borderObjects.Count; i++)
        {
            // Destroy removes the old markers at the end of the frame; clearing the list drops
            // their references right away.
            Destroy(borderObjects[i]);
        }
        borderObjects.Clear();
        foreach (GameObject trackedObject in trackedObjects)
        {
            if (trackedObject != null)
            {
                // Markers are laid flat by a 90° x rotation and parented to the tracked object so
                // they are removed along with it.
                GameObject borderObject = Instantiate(radarPrefab, trackedObject.transform.position, Quaternion.Euler(new Vector3(90, 0, 0)));

                borderObject.transform.parent = trackedObject.transform;

                borderObjects.Add(borderObject);
                radarObjects.Add(borderObject);
            }

        }
    }

}
