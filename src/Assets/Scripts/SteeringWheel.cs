/*
 * Rotates its object about z by the accumulated horizontal drag, clamped to ±maximumSteeringAngle,
 * and snaps back to zero on release; GetClampedValue gives the angle as a fraction from -1 to 1.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SteeringWheel : MonoBehaviour, IDragHandler, IPointerUpHandler
{
    public float maximumSteeringAngle = 200f;

    float angle;

    public void OnDrag(PointerEventData eventData)
    {
        SetAngle(Mathf.Clamp(angle + eventData.delta.x, -maximumSteeringAngle, maximumSteeringAngle));
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SetAngle(0f);
    }

    void SetAngle(float value)
    {
        angle = value;
        // The sign is flipped, so angle 50 gives a z rotation of -50.
        transform.localEulerAngles = new Vector3(0f, 0f, -angle);
    }

    public float GetClampedValue()
    {
        return angle / maximumSteeringAngle;
    }
}
