using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Goes on the steering-wheel image. Dragging round the wheel's centre turns the image by the
/// angle swept, clockwise steering right, up to maxAngle either way, and writes that angle in
/// degrees to Constant.steeringWheelAngle, which carMovementNew reads in the steering-wheel mode.
/// Letting go returns the wheel and the angle to 0.
/// </summary>
public class steeringWheelScript : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public float maxAngle = 45f;

    private float wheelAngle;
    private float lastPointerAngle;

    public void OnPointerDown(PointerEventData eventData)
    {
        lastPointerAngle = pointerAngle(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        float angle = pointerAngle(eventData);
        // Screen angles grow anticlockwise, so a clockwise sweep is negative and steers right.
        wheelAngle = Mathf.Clamp(wheelAngle - Mathf.DeltaAngle(lastPointerAngle, angle), -maxAngle, maxAngle);
        lastPointerAngle = angle;
        transform.localEulerAngles = new Vector3(0, 0, -wheelAngle);
        Constant.steeringWheelAngle = wheelAngle;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        wheelAngle = 0;
        transform.localEulerAngles = new Vector3(0, 0, 0);
        Constant.steeringWheelAngle = 0;
    }

    /// <summary>
    /// The pointer's direction from the wheel's centre, in degrees. On a screen-space canvas the
    /// image's position is in screen pixels, as the pointer's is.
    /// </summary>
    float pointerAngle(PointerEventData eventData)
    {
        return Mathf.Atan2(eventData.position.y - transform.position.y, eventData.position.x - transform.position.x) * Mathf.Rad2Deg;
    }
}
