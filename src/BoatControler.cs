/*
 * Drives a target object from a TouchInput stick. Each frame the vertical axis moves it along one
 * world axis, chosen in the inspector, and the horizontal axis turns it about world Y. The move
 * direction is set once in Start, so changing maxis afterwards has no effect.
 */
using UnityEngine;

public class BoatControler : MonoBehaviour
{
    public TouchInput touchinput;
    public enum MAxis
    {
        X, Y, Z
    };
    public BoatControler.MAxis maxis;
    public GameObject TargetGB;
    public float moveSpeed, rotateSpeed;

    Vector3 MoveDir;
    float moveSensibility = 20;
    float rotateSensibility = 20;
    void Start()
    {
        switch (maxis)
        {
            case BoatControler.MAxis.X:
                MoveDir = new Vector3(1, 0, 0);
                break;
            case BoatControler.MAxis.Y:
                MoveDir = new Vector3(0, 1, 0);
                break;
            case BoatControler.MAxis.Z:
                MoveDir = new Vector3(0, 0, 1);
                break;
            default:
                break;
        }
    }
    void Update()
    {
        // These public speeds are overwritten from the stick every frame, so any inspector values
        // are replaced on the first Update.
        moveSpeed = touchinput.GetAxis(TouchAxes.Vertical);
        rotateSpeed = touchinput.GetAxis(TouchAxes.Horizontal);
        BoatMove(TargetGB, moveSpeed);
        BoatRotate(TargetGB, rotateSpeed);
    }
    void BoatMove(GameObject Target, float Speed)
    {
        if (Target == null)
        {
            return;
        }
        // The distance per frame is axis × deltaTime × 20, so a full deflection of 1 at 60 fps
        // moves about 0.33 units.
        Target.transform.Translate(MoveDir * Speed * Time.deltaTime * moveSensibility, Space.World);
    }
    void BoatRotate(GameObject Target, float Speed)
    {
        if (Target == null)
        {
            return;
        }
        Target.transform.Rotate(new Vector3(0, Speed * Time.deltaTime * rotateSensibility, 0), Space.World);
    }
}
