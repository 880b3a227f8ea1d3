/*
 * Demonstrates two independent sticks, each moving one cube along world forward and spinning it
 * about world Y.
 */
using UnityEngine;

public class Example : MonoBehaviour
{
    public TouchInput rocker1;

    public TouchInput rocker2;

    public GameObject cube1;

    public GameObject cube2;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The step is 0.01 units per frame and is not scaled by deltaTime, so an axis of 1 at 60
        // fps moves 0.6 units per second.
        cube1.transform.position += Vector3.forward * rocker1.GetAxis(TouchAxes.Vertical) * 0.01f;
        cube1.transform.eulerAngles += Vector3.up * rocker1.GetAxis(TouchAxes.Horizontal);

        cube2.transform.position += Vector3.forward * rocker2.GetAxis(TouchAxes.Vertical) * 0.01f;
        cube2.transform.eulerAngles += Vector3.up * rocker2.GetAxis(TouchAxes.Horizontal);
    }

}
